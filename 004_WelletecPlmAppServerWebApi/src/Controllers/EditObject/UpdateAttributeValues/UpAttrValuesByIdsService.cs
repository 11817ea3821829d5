/*
 * Validates a batch of attribute-value updates keyed by object version id and attribute name, then
 * turns it into rows for the update call. Create rejects empty input, null items, and any two
 * items that share both a version id and an attribute name. It lists each such pair once.
 */
using Welletec.Plm.AppServer.WebApi.DTO.EditObject;
using CSharpFunctionalExtensions;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;

namespace Welletec.Plm.AppServer.WebApi.Controllers.EditObject.UpdateAttributeValues
{
    public class UpAttrValuesByIdsService
    {
        private readonly IEnumerable<UpAttrValuesByIdsInputDto> _upAttrValuesByIdsDtos;

        private UpAttrValuesByIdsService(IEnumerable<UpAttrValuesByIdsInputDto> upAttrValuesByIdsDtos)
        {
            // The sequence is stored as passed, not copied into a list, so
            // PrepareComponentsForAddAttrValues enumerates it again.
            _upAttrValuesByIdsDtos = upAttrValuesByIdsDtos;
        }

        public static Result<UpAttrValuesByIdsService> Create(IEnumerable<UpAttrValuesByIdsInputDto> items)
        {
            if (items == null || !items.Any())
                return Result.Failure<UpAttrValuesByIdsService>($"Входной набор данных является пустым.");

            if (items.Any(x => x == null))
                return Result.Failure<UpAttrValuesByIdsService>("Один или более экземпляров данных во входном наборе являются пустыми значениями.");

            // For example, two items with version id 10 and attribute name Mass form one group of
            // two and fail the batch.
            IEnumerable<IGrouping<int, UpAttrValuesByIdsInputDto>> duplicates = items.GroupBy(GetUniqueKeyHashCode)
                                                                                     .Where(group => group.Count() > 1);
            if (!duplicates.Any())
                return Result.Success<UpAttrValuesByIdsService>(new UpAttrValuesByIdsService(items));

            StringBuilder stringBuilder = new StringBuilder($"Входной набор данных не уникален:{"\r\n"}");
            foreach (IGrouping<int, UpAttrValuesByIdsInputDto> duplicate in duplicates)
            {
                UpAttrValuesByIdsInputDto upAttrValuesByIdsInputDto = duplicate.First();
                stringBuilder.AppendLine($"Предоставлено два и более экземпляра объекта с идентификатором версии объекта " +
                                        $"\"{upAttrValuesByIdsInputDto.VersionId}\" и " +
                                        $"названием атрибута \"{upAttrValuesByIdsInputDto.AttributeName}\".");
            }

            return Result.Failure<UpAttrValuesByIdsService>(stringBuilder.ToString());
        }

        /// <summary>
        /// Builds one row per item in input order: version id, attribute name, value and unit Guid.
        /// </summary>
        public object[][] PrepareComponentsForAddAttrValues()
            => _upAttrValuesByIdsDtos.Select(x => new object[] { x.VersionId, x.AttributeName, x.AttributeValue, x.UnitGuid })
                                     .ToArray();

        private static int GetUniqueKeyHashCode(UpAttrValuesByIdsInputDto item)
        {
            if (item == null)
                return 0;

            HashCode hash = new HashCode();
            // AttributeValue and UnitGuid are not part of the key, so the same attribute with
            // different values still counts as a duplicate.
            hash.Add(item.VersionId);
            hash.Add(item.AttributeName);
            return hash.ToHashCode();
        }
    }
}
