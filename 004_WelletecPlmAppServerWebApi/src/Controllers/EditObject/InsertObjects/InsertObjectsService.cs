/*
 * Carries a batch of objects through creation and linking, turning input DTOs into ObjectForInsert
 * models. Create validates the batch. PrepareComponentsForNewObject2 numbers each object by its
 * position, and UpdateObjectsBy with NewObject2Dao results finds each object again by that Index.
 * PrepareComponentsForAddLinks renumbers only the successful objects, and UpdateObjectsBy with
 * AddLinksDao results matches by those new indexes, so each update must follow the prepare call
 * that set them. ConvertToDtos and ConvertToDtos_V4 report the final state of the batch.
 */
using Welletec.Plm.AppServer.WebApi.DTO.EditObject;
using CSharpFunctionalExtensions;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;

namespace Welletec.Plm.AppServer.WebApi.Controllers.EditObject.InsertObjects
{
    public sealed class InsertObjectsService
    {
        private readonly List<ObjectForInsert> _objectsForInsert;

        private InsertObjectsService(IEnumerable<InsertObjectsInputDto> items)
        {
            _objectsForInsert = items.Select(item => new ObjectForInsert(item))
                                     .ToList();
        }

        public static Result<InsertObjectsService> Create(IEnumerable<InsertObjectsInputDto> items)
        {
            // Empty or null input fails first and null items fail next, so the grouping below
            // never sees a null.
            if (items == null || !items.Any())
                return Result.Failure<InsertObjectsService>($"Входной набор данных является пустым.");

            if (items.Any(x => x == null))
                return Result.Failure<InsertObjectsService>("Один или более экземпляров данных во входном наборе являются пустыми значениями.");

            // Items are grouped by a hash of TypeName and ProductName. Items sharing both values
            // fall into one group, and any group of two or more fails the batch.
            IEnumerable<IGrouping<int, InsertObjectsInputDto>> duplicates = items.GroupBy(GetUniqueKeyHashCode)
                                                                                 .Where(group => group.Count() > 1);
            if (!duplicates.Any())
                return Result.Success<InsertObjectsService>(new InsertObjectsService(items));

            StringBuilder stringBuilder = new StringBuilder($"Входной набор данных не уникален:{"\r\n"}");
            // Each duplicate group yields one message line, named after its first item.
            foreach (IGrouping<int, InsertObjectsInputDto> duplicate in duplicates)
            {
                InsertObjectsInputDto insertObjectsInputDto = duplicate.First();
                stringBuilder.AppendLine($"Предоставлено два и более экземпляра объекта с именем " +
                                        $"\"{insertObjectsInputDto.ProductName}\" и " +
                                        $"названием типа \"{insertObjectsInputDto.TypeName}\".");
            }

            return Result.Failure<InsertObjectsService>(stringBuilder.ToString());
        }

        public object[][] PrepareComponentsForNewObject2()
        {
            // очищаем индексы на всякий пожарный
            ClearAllIndexes();

            object[][] components = new object[_objectsForInsert.Count][];
            for (int j = 0; j < _objectsForInsert.Count; j++)
            {
                ObjectForInsert objectForInsert = _objectsForInsert[j];

                // The row at position j belongs to the object with Index j, which is how
                // UpdateObjectsBy finds that object again.
                objectForInsert.SetIndex(j);

                List<object> objects = new List<object>
                {
                    objectForInsert.TypeName, objectForInsert.ProductName,
                    objectForInsert.StateName, objectForInsert.IsProject
                };

                // An empty Guid means no Guid was supplied, so the row has four elements.
                // Otherwise it has five, with the Guid as a string.
                if (objectForInsert.Guid != default)
                    objects.Add(objectForInsert.Guid.ToString());

                components[j] = objects.ToArray();
            }

            return components;
        }

        public void UpdateObjectsBy(IEnumerable<NewObject2Dao> dtos)
        {
            foreach (NewObject2Dao dto in dtos)
            {
                // Single throws if no object or several objects carry the returned index, so
                // results must use the indexes from the latest prepare call.
                ObjectForInsert objectForInsert = _objectsForInsert.Single(x => x.Index == dto.Index);

                if (dto.ErrorCode == 0) // Код ошибки 0 - успех
                {
                    // On success the object stores the returned Guid, the new version id (kept as
                    // ChildId), the version number and the product name.
                    objectForInsert
                        .SetGuid(dto.Guid)
                        .SetChildId(dto.NewId)
                        .SetVersion(dto.NewVersion)
                        .SetProductName(dto.NewProduct);
                }
                else
                {
                    // A failed object is left out of the link step. A blank message is replaced by
                    // a fixed placeholder text after the code.
                    objectForInsert.SetError($"Ошибка {dto.ErrorCode}: " +
                                             $"{(string.IsNullOrWhiteSpace(dto.ErrorMessage) ? "Сообщение об ошибке отсутствует" : dto.ErrorMessage)}");
                }
            }
        }

        public object[][] PrepareComponentsForAddLinks()
        {
            // очищаем индексы на всякий пожарный
            ClearAllIndexes();

            // Only objects still marked successful get a link row.
            List<ObjectForInsert> objects = _objectsForInsert.Where(objectForInsert => objectForInsert.IsSuccess)
                                                             .ToList();

            object[][] components = new object[objects.Count][];
            for (int j = 0; j < objects.Count; j++)
            {
                ObjectForInsert objectForInsert = objects[j];

                // Here j counts successful objects only. With objects A, B and C where B failed,
                // rows are built for A and C with j = 0 and 1. The index goes to the first object
                // in the full list with the same ParentId and ChildId.
                _objectsForInsert.First(obj => obj.ParentId == objectForInsert.ParentId &&
                                               obj.ChildId == objectForInsert.ChildId)
                                 .SetIndex(j);

                // The link row holds the parent version id, the child version id set during the
                // create step, the link type, the minimum and maximum quantity, and the unit Guid.
                components[j] = new object[]
                {
                    objectForInsert.ParentId,
                    objectForInsert.ChildId,
                    objectForInsert.LinkType,
                    objectForInsert.MinQuantity,
                    objectForInsert.MaxQuantity,
                    objectForInsert.UnitGuid,
                };
            }

            return components;
        }

        public void UpdateObjectsBy(IEnumerable<AddLinksDao> dtos)
        {
            foreach (AddLinksDao dto in dtos)
            {
                ObjectForInsert objectForInsert = _objectsForInsert.Single(x => x.Index == dto.Index);

                if (dto.ErrorCode == 0) // Код ошибки 0 - успех
                {
                    // A success result must carry LinkId, because reading Value on a null LinkId
                    // throws InvalidOperationException.
                    objectForInsert.SetLinkId(dto.LinkId!.Value);
                    objectForInsert.LinkOrder = dto.LinkOrder;
                }
                else
                {
                    objectForInsert.SetError($"Ошибка {dto.ErrorCode}: " +
                                             $"{(string.IsNullOrWhiteSpace(dto.ErrorMessage) ? "Сообщение об ошибке отсутствует" : dto.ErrorMessage)}");
                }
            }
        }

        /// <summary>
        /// Returns one output per object in input order. VersionId is 0 when creation failed, and
        /// LinkId is 0 when no link was recorded.
        /// </summary>
        public IReadOnlyList<InsertObjectsOutputDto> ConvertToDtos()
            => _objectsForInsert.Select(objectForInsert => new InsertObjectsOutputDto
                                {
                                    IsSuccess = objectForInsert.IsSuccess,
                                    ErrorMessage = objectForInsert.ErrorMessage,

                                    ParentVersionId = objectForInsert.ParentId,
                                    TypeName = objectForInsert.TypeName,
                                    ProductName = objectForInsert.ProductName,
                                    VersionNumber = objectForInsert.Version,
                                    Guid = objectForInsert.Guid,
                                    VersionId = objectForInsert.ChildId,
                                    LinkId = objectForInsert.LinkId
                                })
                                .ToList();

        /// <summary>
        /// Uses the same mapping as ConvertToDtos and adds the LinkOrder returned by the link step.
        /// </summary>
        public IReadOnlyList<InsertObjectsOutputDto_V4> ConvertToDtos_V4()
           => this._objectsForInsert.Select(objectForInsert => new InsertObjectsOutputDto_V4()
                                    {
                                        IsSuccess = objectForInsert.IsSuccess,
                                        ErrorMessage = objectForInsert.ErrorMessage,

                                        ParentVersionId = objectForInsert.ParentId,
                                        TypeName = objectForInsert.TypeName,
                                        ProductName = objectForInsert.ProductName,
                                        VersionNumber = objectForInsert.Version,
                                        Guid = objectForInsert.Guid,
                                        VersionId = objectForInsert.ChildId,
                                        LinkId = objectForInsert.LinkId,
                                        LinkOrder = objectForInsert.LinkOrder,
                                    })
                                    .ToList();

        /// <summary>
        /// Create rejects null items before grouping, so the null branch is not reached from there.
        /// </summary>
        private static int GetUniqueKeyHashCode(InsertObjectsInputDto item)
        {
            if (item == null)
                return 0;

            HashCode hash = new HashCode();
            hash.Add(item.TypeName);
            hash.Add(item.ProductName);
            return hash.ToHashCode();
        }

        /// <summary>
        /// Resets every Index to null, so an index left from an earlier prepare call cannot match a
        /// new result row.
        /// </summary>
        private void ClearAllIndexes()
        {
            foreach (ObjectForInsert objectForInsert in _objectsForInsert)
                objectForInsert.ClearIndex();
        }
    }
}
