/*
 * Validates a batch of attribute values for link entries and, if it is accepted, turns it into
 * object rows. The constructor is private, so Create is the only entry point. Create fails on a
 * null or empty batch, on any null element, and on inputs that share a link entry id and attribute
 * name. It returns the reason in a failed Result rather than throwing. PrepareComponents then
 * yields one four-value row per input, in input order.
 */
using Welletec.Plm.AppServer.WebApi.DTO.EditObject;
using CSharpFunctionalExtensions;

namespace Welletec.Plm.AppServer.WebApi.Controllers.EditObject.UpdateLinkEntriesAttributeValues;

public sealed class UpLinkEntriesAttributeValuesService
{
    /// <summary>
    /// Holds the validated batch. It is enumerated again each time PrepareComponents runs.
    /// </summary>
    private readonly IEnumerable<UpLinkEntriesAttributeValuesInputDto> _upLinkEntriesAttributeValuesInputDtos;
    
    private UpLinkEntriesAttributeValuesService(IEnumerable<UpLinkEntriesAttributeValuesInputDto> upLinkEntriesAttributeValuesInputDtos)
    {
        _upLinkEntriesAttributeValuesInputDtos = upLinkEntriesAttributeValuesInputDtos;
    }
    
    /// <summary>
    /// Создание экземпляра сервиса.
    /// </summary>
    /// <param name="items">Входной набор данных.</param>
    /// <returns>Экземпляр сервиса.</returns>
    public static Result<UpLinkEntriesAttributeValuesService> Create(IEnumerable<UpLinkEntriesAttributeValuesInputDto> items)
    {
        if (items is null || !items.Any())
        {
            return Result.Failure<UpLinkEntriesAttributeValuesService>("Входной набор данных является пустым.");
        }

        if (items.Any(x => x is null))
        {
            return Result.Failure<UpLinkEntriesAttributeValuesService>("Один или более экземпляров данных во входном наборе являются пустыми значениями.");
        }

        // Unlike the link-entry update service, key 0 is not excluded here. Two inputs with link
        // entry id 0 and the same name are reported as duplicates.
        var duplicatedElements = items.GroupBy(GetUniqueKeyHashCode)
            .Where(group => group.Count() > 1);

        if (!duplicatedElements.Any())
        {
            return Result.Success(new UpLinkEntriesAttributeValuesService(items));
        }

        var errorMessageBuilder = new System.Text.StringBuilder("Входной набор данных не уникален:\r\n");

        // Each duplicated pair adds one line after the header, taken from the first element of its
        // group.
        foreach (var duplicatedElement in duplicatedElements)
        {
            var element = duplicatedElement.First();

            errorMessageBuilder
                .AppendLine($"Предоставлено два и более экземпляра объекта с " +
                            $"идентификатором вхождения связи \"{element.LinkEntryId}\" и " +
                            $"названием атрибута \"{element.AttributeName}\".");
        }

        return Result.Failure<UpLinkEntriesAttributeValuesService>(errorMessageBuilder.ToString());
    }

    /// <summary>
    /// Подготовка компонентов входного набора данных для создания экземпляра типа данных.
    /// </summary>
    /// <returns>Компоненты экземпляра входного набора данных.</returns>
    public object[][] PrepareComponents() =>
        _upLinkEntriesAttributeValuesInputDtos
            .Select(x => new object[] { x.LinkEntryId, x.AttributeName, x.AttributeValue, x.UnitGuid }).ToArray();
    
    /// <summary>
    /// Получение хеш-кода входной сущности на основании её входного идентификатора и названия атрибута.
    /// </summary>
    /// <param name="item">Сущность.</param>
    /// <returns>Хеш-код сущности на основании значений входных параметров.</returns>
    private static int GetUniqueKeyHashCode(UpLinkEntriesAttributeValuesInputDto item)
    {
        // Returns 0 for null so that grouping always has a key. Create filters nulls out
        // beforehand.
        if (item is null)
        {
            return 0;
        }

        var hash = new HashCode();
        hash.Add(item.LinkEntryId);
        hash.Add(item.AttributeName);

        return hash.ToHashCode();
    }
}
