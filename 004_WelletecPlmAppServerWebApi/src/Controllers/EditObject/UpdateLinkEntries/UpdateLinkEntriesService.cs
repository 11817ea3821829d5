/*
 * Validates a batch of link-entry updates and turns an accepted batch into object rows. Create
 * checks, in order, for a null or empty batch, null elements, a maximum quantity below the
 * minimum, and repeated non-zero link entry ids. It reports the first rule that fails as a failed
 * Result. PrepareComponentsForUpdateLinkEntries emits nine values per input, with each updatable
 * value followed by its NeedUpdate flag.
 */
using Welletec.Plm.AppServer.WebApi.DTO.EditObject;
using CSharpFunctionalExtensions;

namespace Welletec.Plm.AppServer.WebApi.Controllers.EditObject.UpdateLinkEntries;

public class UpdateLinkEntriesService
{
    private readonly IEnumerable<UpdateLinkEntriesInputDto> _updateLinkEntriesDto;
     
    /// <summary>
    /// Unlike Create, this public constructor performs no validation. Instances built directly may
    /// hold null, empty or duplicated input.
    /// </summary>
    public UpdateLinkEntriesService(IEnumerable<UpdateLinkEntriesInputDto> updateLinkEntriesDto)
    {
        _updateLinkEntriesDto = updateLinkEntriesDto;
    }

    /// <summary>
    /// Создание экземпляра сервиса.
    /// </summary>
    /// <param name="items">Входной набор данных.</param>
    /// <returns>Экземпляр сервиса.</returns>
    public static Result<UpdateLinkEntriesService> Create(IEnumerable<UpdateLinkEntriesInputDto> items)
    {
        if (items is null || !items.Any())
        {
            return Result.Failure<UpdateLinkEntriesService>("Входной набор данных является пустым.");
        }

        if (items.Any(x => x is null))
        {
            return Result.Failure<UpdateLinkEntriesService>("Один или более экземпляров данных во входном наборе являются пустыми значениями.");
        }

        // Equal bounds pass. For example, minimum 3 with maximum 2 fails the whole batch.
        if (items.Any(x => x.MaxQuantity < x.MinQuantity))
        {
            return Result.Failure<UpdateLinkEntriesService>("Некорректные значения количества для вхождения связи: максимальное значение не может быть меньше минимального.");
        }

        // Groups with key 0 are skipped, so any number of inputs with link entry id 0 are
        // accepted. Two inputs with id 12 are reported as duplicates.
        var duplicatedElements = items.GroupBy(GetUniqueKeyHashCodeByLinkEntryId)
            .Where(group => group.Key != 0 && group.Count() > 1);

        if (!duplicatedElements.Any())
        {
            return Result.Success(new UpdateLinkEntriesService(items));
        }

        var errorMessageBuilder = new System.Text.StringBuilder("Входной набор данных не уникален:\r\n");

        // Each duplicated id is reported once, using the group's first element.
        foreach (var duplicatedElement in duplicatedElements)
        {
            var element = duplicatedElement.First();

            errorMessageBuilder
                .AppendLine($"Предоставлено два и более экземпляра объекта с " +
                            $"идентификатором вхождения связи \"{element.LinkEntryId}\"");
        }

        return Result.Failure<UpdateLinkEntriesService>(errorMessageBuilder.ToString());
    }

    /// <summary>
    /// Подготовка компонентов входного набора данных для создания экземпляра типа данных.
    /// </summary>
    /// <returns>Компоненты экземпляра входного набора данных.</returns>
    public object[][] PrepareComponentsForUpdateLinkEntries() =>
        _updateLinkEntriesDto
            .Select(x => new object[]
            {
                x.LinkEntryId,
                x.MinQuantity,
                x.MaxQuantity,
                x.CadPlacement,
                x.NeedUpdateCadPlacement,
                x.BORepresentationKey,
                x.NeedUpdateBORepresentationKey,
                x.CadKey,
                x.NeedUpdateCadKey
            }).ToArray();

    /// <summary>
    /// Получение хеш-кода входной сущности на основании её входного идентификатора.
    /// </summary>
    /// <param name="item">Сущность.</param>
    /// <returns>Хеш-код сущности на основании значений входных идентификаторов.</returns>
    private static int GetUniqueKeyHashCodeByLinkEntryId(UpdateLinkEntriesInputDto item)
    {
        // Id 0 shares key 0 with null, so the duplicate filter in Create can drop both.
        if (item is null || item.LinkEntryId == 0)
        {
            return 0;
        }

        var hash = new HashCode();
        hash.Add(item.LinkEntryId);

        return hash.ToHashCode();
    }
}
