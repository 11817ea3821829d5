/*
 * Holds one result row from a link-entry update, identified by the link entry id, and converts it
 * to the output DTO. A null error code means success. Any code gives a failed result with "Ошибка
 * {code}: {text}", using a fixed text when the message is blank.
 */
using Welletec.Plm.AppServer.WebApi.DTO.EditObject;
using Welletec.Plm.Common.Mapping;

namespace Welletec.Plm.AppServer.WebApi.Controllers.EditObject.UpdateLinkEntries;

public class UpdateLinkEntriesDao
{
    [Column("_INDEX")]
    public int Index { get; set; }

    [Column("_ID_LINKENTRY")]
    public int LinkEntryId { get; set; }

    [Column("_ERRCODE")]
    public int? ErrorCode { get; set; }

    [Column("_ERRMSG")]
    public string? ErrorMessage { get; set; }

    /// <summary>
    /// Преобразование экземпляра dao-объекта в экземпляр dto-объекта.
    /// </summary>
    /// <returns>Экземпляр dto-объекта с необходимыми данными.</returns>
    public UpdateLinkEntriesOutputDto ConvertToDto() =>
        new()
        {
            IsSuccess = !ErrorCode.HasValue,
            ErrorMessage = ErrorCode is not null
                ? $"Ошибка {ErrorCode}: {(string.IsNullOrWhiteSpace(ErrorMessage) ? "Сообщение об ошибке отсутствует" : ErrorMessage)}"
                : null,
            LinkEntryId = LinkEntryId
        };
}
