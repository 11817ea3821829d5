/*
 * Validates a set of attribute updates and turns them into rows of version id, attribute name,
 * value and unit guid. Create applies the same checks as InsertObjectsService, with the pair of
 * version id and attribute name as the uniqueness key, and PrepareComponentsForAddAttrValues
 * builds the rows.
 */
using Welletec.Plm.AppServer.WebApi.DTO.EditObject;
using CSharpFunctionalExtensions;
using System.Text;

namespace Welletec.Plm.AppServer.WebApi.Controllers.NewVersions.EditObjects.UpdateAttribute
{
    public class UpAttrValuesByIdsService
    {
        /// <summary>
        /// Keeps the enumerable as passed, without copying, and enumerates it again in
        /// PrepareComponentsForAddAttrValues.
        /// </summary>
        private readonly IEnumerable<UpAttrValuesByIdsInputDto> _upAttrValuesByIdsDto;

        public UpAttrValuesByIdsService(IEnumerable<UpAttrValuesByIdsInputDto> upAttrValuesByIdsDto)
        {
            _upAttrValuesByIdsDto = upAttrValuesByIdsDto;
        }

        /// <summary>
        /// Rejects a null or empty set, then any null item, then any repeated pair of VersionId and
        /// AttributeName, for example two items for version 42 and attribute "Mass"; the message
        /// has one line per repeated pair.
        /// </summary>
        public static Result<UpAttrValuesByIdsService> Create(IEnumerable<UpAttrValuesByIdsInputDto> items)
        {
            if (items == null || !items.Any())
            {
                return Result.Failure<UpAttrValuesByIdsService>("Входной набор данных является пустым.");
            }

            if (items.Any(x => x == null))
            {
                return Result.Failure<UpAttrValuesByIdsService>("Один или более экземпляров данных во входном наборе являются пустыми значениями.");
            }

            var duplicateGroups = items
                .GroupBy(x => GetUniqueKeyHashCode(x))
                .Where(group => group.Count() > 1);

            if (!duplicateGroups.Any())
            {
                return Result.Success(new UpAttrValuesByIdsService(items));
            }

            var duplicates = new StringBuilder("Входной набор данных не уникален:\r\n");

            foreach (var duplicateGroup in duplicateGroups)
            {
                var item = duplicateGroup.First();
                duplicates.AppendLine($"Предоставлено два и более экземпляра объекта с идентификатором версии объекта \"{item.VersionId}\" и " +
                    $"названием атрибута \"{item.AttributeName}\".");
            }

            return Result.Failure<UpAttrValuesByIdsService>(duplicates.ToString());
        }

        public object[][] PrepareComponentsForAddAttrValues()
        {
            // Row order follows input order, and each row has four elements.
            return _upAttrValuesByIdsDto
                .Select(x => new object[] { x.VersionId, x.AttributeName, x.AttributeValue, x.UnitGuid })
                .ToArray();
        }

        /// <summary>
        /// Combined hash of VersionId and AttributeName; null gives 0, but Create rejects nulls
        /// before grouping.
        /// </summary>
        private static int GetUniqueKeyHashCode(UpAttrValuesByIdsInputDto item)
        {
            if (item == null) return 0;

            var hash = new HashCode();
            hash.Add(item.VersionId);
            hash.Add(item.AttributeName);
            return hash.ToHashCode();
        }
    }
}
