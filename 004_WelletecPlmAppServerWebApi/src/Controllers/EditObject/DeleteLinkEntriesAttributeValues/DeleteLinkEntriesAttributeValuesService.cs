using Welletec.Plm.AppServer.WebApi.DTO.EditObject;
using CSharpFunctionalExtensions;
using System.Text;

namespace Welletec.Plm.AppServer.WebApi.Controllers.EditObject.DeleteLinkEntriesAttributeValues;

/// <summary>
/// Класс сервиса, представляющий бизнес-логику API удаления значений атрибутов (рассчитываемых и вычисляемых) экземпляров связей.
/// </summary>
public sealed class DeleteLinkEntriesAttributeValuesService
{
    /// <summary>
    /// Входные данные удаления значений атрибутов (рассчитываемых и вычисляемых) экземпляров связей.
    /// </summary>
    private readonly IEnumerable<DeleteLinkEntriesAttributeValuesInputDto> _deleteLinkEntriesAttributeValuesInputDtos;

    /// <summary>
    /// Инициализирует новый экземпляр класса <see cref="DeleteLinkEntriesAttributeValuesService"/>.
    /// </summary>
    /// <param name="deleteLinkEntriesAttributeValuesInputDtos">Входные данные удаления значений атрибутов.</param>
    private DeleteLinkEntriesAttributeValuesService(IEnumerable<DeleteLinkEntriesAttributeValuesInputDto> deleteLinkEntriesAttributeValuesInputDtos)
    {
        _deleteLinkEntriesAttributeValuesInputDtos = deleteLinkEntriesAttributeValuesInputDtos;
    }

    /// <summary>
    /// Создать экземпляр класса <see cref="DeleteLinkEntriesAttributeValuesService"/>.
    /// </summary>
    /// <param name="items">Набор данных удаления значений атрибутов (рассчитываемых и вычисляемых) экземпляров связей.</param>
    /// <returns>Экземпляр класса <see cref="DeleteLinkEntriesAttributeValuesService"/> в случае успеха, объект ошибки - в обратном.</returns>
    public static Result<DeleteLinkEntriesAttributeValuesService> Create(IEnumerable<DeleteLinkEntriesAttributeValuesInputDto> items)
    {
        // The input sequence is enumerated several times here and again in PrepareComponents. It
        // must yield the same elements on every pass.
        if (items == null || !items.Any())
        {
            return Result.Failure<DeleteLinkEntriesAttributeValuesService>("Входной набор данных является пустым.");
        }

        // Null entries are rejected before grouping, so the key function below never meets a null
        // when called from here.
        if (items.Any(x => x == null))
        {
            return Result.Failure<DeleteLinkEntriesAttributeValuesService>("Один или более экземпляров данных во входном наборе являются пустыми значениями.");
        }

        // Entries with equal LinkEntryId and AttributeName get the same key, and any group of two
        // or more is a duplicate. Attribute names compare case-sensitively, so 7/"A" and 7/"a" are
        // distinct. The query is lazy and is evaluated again by Any and by the loop.
        var groupsForDelete = items.GroupBy(GetUniqueKeyHashCode).Where(group => group.Count() > 1);
        
        if (!groupsForDelete.Any())
        {
            // The service keeps the given sequence itself, not a snapshot.
            return Result.Success(new DeleteLinkEntriesAttributeValuesService(items));
        }

        // Every duplicate pair is listed, one line per group, not just the first one found.
        var sb = new StringBuilder("Входной набор данных не уникален:\r\n");        
        foreach (var group in groupsForDelete)
        {
            var item = group.First();
            sb.AppendLine($"Предоставлено два и более экземпляра объекта с идентификатором вхождения связи \"{item.LinkEntryId}\" и " +
                $"названием атрибута \"{item.AttributeName}\".");
        }
        return Result.Failure<DeleteLinkEntriesAttributeValuesService>(sb.ToString());
    }

    /// <summary>
    /// Подготовить массив входных данных для отправки в бд.
    /// </summary>
    /// <returns>Массив из входных данных для отправки в бд.</returns>
    public object[][] PrepareComponents()
    {
        return _deleteLinkEntriesAttributeValuesInputDtos.Select(x => new object[] { x.LinkEntryId, x.AttributeName }).ToArray();
    }

    /// <summary>
    /// Null maps to 0, but Create has already rejected null entries.
    /// </summary>
    private static int GetUniqueKeyHashCode(DeleteLinkEntriesAttributeValuesInputDto item)
    {
        if (item == null)
        {
            return 0;
        }

        var uniqueKeyHashCode = new HashCode();
        uniqueKeyHashCode.Add(item.LinkEntryId);
        uniqueKeyHashCode.Add(item.AttributeName);
        return uniqueKeyHashCode.ToHashCode();
    }
}
