/*
 * Validates a batch of link attribute-value inputs and, if it passes, wraps it so it can be turned
 * into rows of objects. The constructor is private, so Create is the only way in. Create rejects a
 * null or empty batch, then null elements, then repeated pairs of link id and attribute name. Each
 * rejection comes back as a failed Result with a message, not an exception.
 * PrepareComponentsForAddLinkAttrValue then turns each stored input into a four-value row, in
 * input order.
 */
using Welletec.Plm.AppServer.WebApi.DTO.EditObject;
using CSharpFunctionalExtensions;

namespace Welletec.Plm.AppServer.WebApi.Controllers.EditObject.UpdateLinkAttributeValues;

public sealed class UpLinkAttrValuesService
{
    private readonly IEnumerable<UpLinkAttrValuesInputDto> _upLinkAttrValuesDtos;
    
    private UpLinkAttrValuesService(IEnumerable<UpLinkAttrValuesInputDto> upLinkAttrValuesDtos)
    {
        _upLinkAttrValuesDtos = upLinkAttrValuesDtos;
    }

    /// <summary>
    /// Создание экземпляра сервиса.
    /// </summary>
    /// <param name="items">Входной набор данных.</param>
    /// <returns>Экземпляр сервиса.</returns>
    public static Result<UpLinkAttrValuesService> Create(IEnumerable<UpLinkAttrValuesInputDto> items)
    {
        if (items is null || !items.Any())
        {
            return Result.Failure<UpLinkAttrValuesService>("Входной набор данных является пустым.");
        }

        if (items.Any(x => x is null))
        {
            return Result.Failure<UpLinkAttrValuesService>("Один или более экземпляров данных во входном наборе являются пустыми значениями.");
        }

        // Inputs are grouped by a hash of link id and attribute name. Two items with link id 7 and
        // name "Mass" land in one group of size 2 and are reported.
        var duplicatedElements = items.GroupBy(GetUniqueKeyHashCode)
            .Where(group => group.Count() > 1);

        if (!duplicatedElements.Any())
        {
            return Result.Success(new UpLinkAttrValuesService(items));
        }

        var errorMessageBuilder = new System.Text.StringBuilder("Входной набор данных не уникален:\r\n");

        // Each duplicated group adds one message line, built from its first element. Three copies
        // of the same pair still produce a single line.
        foreach (var duplicatedElement in duplicatedElements)
        {
            var element = duplicatedElement.First();

            errorMessageBuilder
                .AppendLine($"Предоставлено два и более экземпляра объекта с " +
                            $"идентификатором связи между объектами \"{element.LinkId}\" и " +
                            $"названием атрибута \"{element.AttributeName}\".");
        }

        return Result.Failure<UpLinkAttrValuesService>(errorMessageBuilder.ToString());
    }

    /// <summary>
    /// Подготовка компонентов входного набора данных для создания экземпляра типа данных.
    /// </summary>
    /// <returns>Компоненты экземпляра входного набора данных.</returns>
    public object[][] PrepareComponentsForAddLinkAttrValue() =>
        _upLinkAttrValuesDtos
            .Select(x => new object[] { x.LinkId, x.AttributeName, x.AttributeValue, x.UnitGuid }).ToArray();

    /// <summary>
    /// Получение хеш-кода входной сущности на основании её входного идентификатора и названия атрибута.
    /// </summary>
    /// <param name="item">Сущность.</param>
    /// <returns>Хеш-код сущности на основании значений входных параметров.</returns>
    private static int GetUniqueKeyHashCode(UpLinkAttrValuesInputDto item)
    {
        // Null items get key 0. Create has already rejected nulls before grouping, so this branch
        // is not reached from there.
        if (item is null)
        {
            return 0;
        }

        var hash = new HashCode();
        hash.Add(item.LinkId);
        hash.Add(item.AttributeName);

        return hash.ToHashCode();
    }
}
