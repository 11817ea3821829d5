using Welletec.Plm.AppServer.WebApi.DTO.EditObject;
using Welletec.Plm.Common.Mapping;

namespace Welletec.Plm.AppServer.WebApi.Controllers.EditObject.DeleteLinkEntriesAttributeValues;

/// <summary>
/// Класс, представляющий данные для запроса к БД по удалению значений атрибутов (рассчитываемых и вычисляемых) 
/// для набора вхождений связей объектов.
/// </summary>
public sealed class DeleteLinkEntriesAttributeValuesDao
{
    /// <summary>
    /// Порядковый индекс обрабатываемой записи.
    /// </summary>
    [Column("_INDEX")]
    public int Index { get; set; }

    /// <summary>
    /// База данных. Идентификатор вхождения связи между объектами.
    /// </summary>
    [Column("_ID_LINKENTRY")]
    public int LinkEntryId { get; set; }

    /// <summary>
    /// База данных. Системное имя атрибута.
    /// </summary>
    [Column("_ATTR_NAME")]
    public string AttributeName { get; set; } = null!;

    /// <summary>
    /// База данных. Код ошибки обработки записи.
    /// </summary>
    [Column("_ERRCODE")]
    public int? ErrorCode { get; set; }

    /// <summary>
    /// База данных. Сообщение об ошибке обработки записи.
    /// </summary>
    [Column("_ERRMSG")]
    public string? ErrorMessage { get; set; }

    /// <summary>
    /// Конвертировать модель данных в DTO.
    /// </summary>
    /// <returns>Экземпляр DTO удаления значений атрибутов (рассчитываемых и вычисляемых) экземпляров связей.</returns>
    public DeleteLinkEntriesAttributeValuesOutputDto ConvertToDto()
    {
        // ErrorCode alone decides the outcome: when it is null the entry counts as a success and
        // any ErrorMessage is dropped. When it is set, a null or blank message is replaced by a
        // placeholder, so code 5 with an empty message still yields a text that starts with
        // "Ошибка 5: ".
        return new DeleteLinkEntriesAttributeValuesOutputDto
        {
            IsSuccess = ErrorCode is null,
            ErrorMessage = ErrorCode is null ? null : $"Ошибка {ErrorCode}: " + (string.IsNullOrWhiteSpace(ErrorMessage) ? "Сообщение об ошибке отсутствует" : ErrorMessage),
            LinkEntryId = LinkEntryId,
            AttributeName = AttributeName
        };
    }
}
