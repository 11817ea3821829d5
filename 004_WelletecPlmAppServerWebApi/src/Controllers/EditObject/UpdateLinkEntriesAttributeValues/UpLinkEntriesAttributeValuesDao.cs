/*
 * Holds one result row from a link-entry attribute-value update, identified by link entry id and
 * attribute name, and converts it to the output DTO.
 */
using Welletec.Plm.AppServer.WebApi.DTO.EditObject;
using Welletec.Plm.Common.Mapping;

namespace Welletec.Plm.AppServer.WebApi.Controllers.EditObject.UpdateLinkEntriesAttributeValues;

public sealed class UpLinkEntriesAttributeValuesDao
{
    /// <summary>
    /// Read from the row but not copied into the DTO.
    /// </summary>
    [Column("_INDEX")]
    public int Index { get; set; }

    [Column("_ID_LINKENTRY")]
    public int LinkEntryId { get; set; }

    [Column("_ATTR_NAME")]
    public string AttributeName { get; set; }

    /// <summary>
    /// Success is simply the absence of a code. Code 3 with a whitespace message yields "Ошибка 3:
    /// Сообщение об ошибке отсутствует".
    /// </summary>
    [Column("_ERRCODE")]
    public int? ErrorCode { get; set; }

    [Column("_ERRMSG")]
    public string? ErrorMessage { get; set; }

    /// <summary>
    /// Преобразование экземпляра dao-объекта в экземпляр dto-объекта.
    /// </summary>
    /// <returns>Экземпляр dto-объекта с необходимыми данными.</returns>
    public UpLinkEntriesAttributeValuesOutputDto ConvertToDto() =>
        new()
        {
            IsSuccess = !ErrorCode.HasValue,
            ErrorMessage = ErrorCode is not null
                ? $"Ошибка {ErrorCode}: {(string.IsNullOrWhiteSpace(ErrorMessage) ? "Сообщение об ошибке отсутствует" : ErrorMessage)}"
                : null,
            LinkEntryId = LinkEntryId,
            AttributeName = AttributeName
        };
}
