/*
 * Validates a batch of objects to create, then builds rows of object arrays for two calls and
 * matches their result rows back by index. Create rejects empty, null-containing or duplicate
 * input. PrepareComponentsForNewObject2 builds creation rows, and UpdateObjectsBy(NewObject2Dao)
 * writes back ids, versions and guids. PrepareComponentsForAddLinks builds link rows for objects
 * still successful, UpdateObjectsBy(AddLinksDao) stores link ids, and ConvertToDtos reports every
 * object. Each Prepare reassigns the Index values its matching UpdateObjectsBy looks up, so the
 * calls must run in that order.
 */
using Welletec.Plm.AppServer.WebApi.DTO.EditObject;
using CSharpFunctionalExtensions;
using System.Text;

namespace Welletec.Plm.AppServer.WebApi.Controllers.NewVersions.EditObjects.InsertObjects
{
    public sealed class InsertObjectsService
    {
        /// <summary>
        /// Holds one mutable ObjectForInsert per input item, in input order; list position is what
        /// the Prepare methods turn into Index.
        /// </summary>
        private readonly List<ObjectForInsert> _objectsForInsert;

        private InsertObjectsService(IEnumerable<InsertObjectsInputDto> items)
        {
            _objectsForInsert = items.Select(item => new ObjectForInsert(item)).ToList();
        }

        /// <summary>
        /// Checks run in order: null or empty set, then any null item, then duplicates, and the
        /// first failing check decides the message. Only input passing all three reaches the
        /// private constructor.
        /// </summary>
        public static Result<InsertObjectsService> Create(IEnumerable<InsertObjectsInputDto> items)
        {
            if (items == null || !items.Any())
            {
                return Result.Failure<InsertObjectsService>("Входной набор данных является пустым.");
            }

            if (items.Any(x => x == null))
            {
                return Result.Failure<InsertObjectsService>("Один или более экземпляров данных во входном наборе являются пустыми значениями.");
            }

            // Groups items by the combined hash of TypeName and ProductName; for instance two
            // items both with TypeName "Part" and ProductName "Bolt" land in one group of two. The
            // query is lazy and is evaluated again by the foreach below.
            var duplicateGroups = items
                .GroupBy(x => GetUniqueKeyHashCode(x))
                .Where(group => group.Count() > 1);

            if (!duplicateGroups.Any())
            {
                return Result.Success(new InsertObjectsService(items));
            }

            // Adds one line per duplicate group, named from that group's first item, so three
            // copies of one object still produce a single line.
            var duplicates = new StringBuilder("Входной набор данных не уникален:\r\n");

            foreach (var duplicateGroup in duplicateGroups)
            {
                var item = duplicateGroup.First();
                duplicates.AppendLine($"Предоставлено два и более экземпляра объекта с именем \"{item.ProductName}\" и " +
                    $"названием типа \"{item.TypeName}\".");
            }

            return Result.Failure<InsertObjectsService>(duplicates.ToString());
        }

        /// <summary>
        /// Hash of TypeName then ProductName serves as the uniqueness key; null returns 0, though
        /// Create rejects nulls before grouping.
        /// </summary>
        private static int GetUniqueKeyHashCode(InsertObjectsInputDto item)
        {
            if (item == null) return 0;

            var hash = new HashCode();
            hash.Add(item.TypeName);
            hash.Add(item.ProductName);
            return hash.ToHashCode();
        }

        /// <summary>
        /// Indexes are cleared and then set to each object's list position, so result row i belongs
        /// to the object with Index i.
        /// </summary>
        public object[][] PrepareComponentsForNewObject2()
        {
            ClearAllIndexes();

            var result = new object[_objectsForInsert.Count][];

            for (var i = 0; i < _objectsForInsert.Count; i++)
            {
                var objectForInsert = _objectsForInsert[i];
                objectForInsert.SetIndex(i);

                var prepareArrayForObject = new List<object>() { objectForInsert.TypeName, objectForInsert.ProductName, objectForInsert.StateName, objectForInsert.IsProject };

                // An empty Guid means none was supplied, so the row has four elements; otherwise
                // the guid string is appended as a fifth.
                if (objectForInsert.Guid != Guid.Empty)
                {
                    prepareArrayForObject.Add(objectForInsert.Guid.ToString());
                }

                result[i] = prepareArrayForObject.ToArray();
            }

            return result;
        }

        /// <summary>
        /// Expects rows from the creation call; each row's Index must match exactly one object,
        /// otherwise Single throws.
        /// </summary>
        public void UpdateObjectsBy(IEnumerable<NewObject2Dao> dtos)
        {
            foreach (var dto in dtos)
            {
                var objectForInsert = _objectsForInsert.Single(x => x.Index == dto.Index);

                // ErrorCode 0 means success: the object takes the returned guid, NewId as ChildId,
                // the version and the product name; SetGuid throws if the returned string is not a
                // valid guid.
                if (dto.ErrorCode == 0)
                {
                    objectForInsert
                        .SetGuid(dto.Guid)
                        .SetChildId(dto.NewId)
                        .SetVersion(dto.NewVersion)
                        .SetProductName(dto.NewProduct);
                }
                else
                {
                    // Any non-zero code marks the object failed; e.g. code 5 with a blank message
                    // gives the code followed by the fixed fallback text.
                    objectForInsert.SetError($"Ошибка {dto.ErrorCode}: {(string.IsNullOrWhiteSpace(dto.ErrorMessage) ? "Сообщение об ошибке отсутствует" : dto.ErrorMessage)}");
                }
            }
        }

        /// <summary>
        /// Clears every index first, so objects that failed creation keep a null Index and cannot
        /// be matched by link results.
        /// </summary>
        public object[][] PrepareComponentsForAddLinks()
        {
            ClearAllIndexes();

            // Only objects still successful get a link row; with three objects where the second
            // failed, rows 0 and 1 belong to the first and third.
            var objectsForInsertSuccess = _objectsForInsert.Where(objectForInsert => objectForInsert.IsSuccess).ToList();

            var result = new object[objectsForInsertSuccess.Count][];

            for (var i = 0; i < objectsForInsertSuccess.Count; i++)
            {
                var objectForInsert = objectsForInsertSuccess[i];

                // Index is set on the first object in the full list with the same ParentId and
                // ChildId, while the row values come from the filtered object.
                _objectsForInsert
                    .First(obj => obj.ParentId == objectForInsert.ParentId && obj.ChildId == objectForInsert.ChildId)
                    .SetIndex(i);

                // Each link row holds parent id, created ChildId, link type, minimum and maximum
                // quantity and unit guid, in that order.
                result[i] = new object[] { objectForInsert.ParentId, objectForInsert.ChildId, objectForInsert.LinkType, objectForInsert.MinQuantity, objectForInsert.MaxQuantity, objectForInsert.UnitGuid };
            }

            return result;
        }

        /// <summary>
        /// Expects rows from the link call, matched by the Index set in
        /// PrepareComponentsForAddLinks; an index held by no object makes Single throw.
        /// </summary>
        public void UpdateObjectsBy(IEnumerable<AddLinksDao> dtos)
        {
            foreach (var dto in dtos)
            {
                var objectForInsert = _objectsForInsert.Single(x => x.Index == dto.Index);

                if (dto.ErrorCode == 0)
                {
                    // LinkId.Value throws when a successful row carries no link id.
                    objectForInsert.SetLinkId(dto.LinkId.Value);
                }
                else
                {
                    objectForInsert.SetError($"Ошибка {dto.ErrorCode}: {(string.IsNullOrWhiteSpace(dto.ErrorMessage) ? "Сообщение об ошибке отсутствует" : dto.ErrorMessage)}");
                }
            }
        }

        /// <summary>
        /// Reports all objects, failed ones included; ChildId becomes VersionId and ParentId
        /// becomes ParentVersionId, and values never set stay at their defaults, such as 0 for
        /// LinkId.
        /// </summary>
        public IReadOnlyList<InsertObjectsOutputDto> ConvertToDtos()
        {
            return _objectsForInsert.Select(objectForInsert => new InsertObjectsOutputDto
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
            }).ToList();
        }

        /// <summary>
        /// Resets Index to null on every object so indexes from a previous pass cannot match new
        /// result rows.
        /// </summary>
        private void ClearAllIndexes()
        {
            foreach (var item in _objectsForInsert)
            {
                item.ClearIndex();
            }
        }
    }
}
