/*
 * Holds one result row from a link attribute-value update, identified by link id and attribute
 * name, and converts it to the output DTO. Its success flag depends only on whether the error code
 * is null.
 */
using Welletec.Plm.AppServer.WebApi.DTO.EditObject;
using Welletec.Plm.Common.Mapping;

namespace Welletec.Plm.AppServer.WebApi.Controllers.EditObject.UpdateLinkAttributeValues;

public sealed class AddLinkAttrValuesDao
{
    [Column("_INDEX")]
    public int Index { get; set; }

    /// <summary>
    /// Any non-null code, zero included, sets IsSuccess to false and builds the message "Ошибка
    /// {code}: {text}". A fixed text replaces a stored message that is blank or whitespace.
    /// </summary>
    [ColumnNullable("_ERRCODE")]
    public int? ErrorCode { get; set; }

    [Column("_ERRMSG")]
    public string? ErrorMessage { get; set; }

    [Column("_ID_LINK")]
    public int LinkId { get; set; }

    [Column("_ATTR_NAME")]
    public string AttributeName { get; set; }

    /// <summary>
    /// Преобразование экземпляра dao-объекта в экземпляр dto-объекта.
    /// </summary>
    /// <returns>Экземпляр dto-объекта с необходимыми данными.</returns>
    public UpLinkAttrValuesOutputDto ConvertToDto() =>
        new()
        {
            IsSuccess = !ErrorCode.HasValue,
            ErrorMessage = ErrorCode is not null
                ? $"Ошибка {ErrorCode}: {(string.IsNullOrWhiteSpace(ErrorMessage) ? "Сообщение об ошибке отсутствует" : ErrorMessage)}"
                : null,
            LinkId = LinkId,
            AttributeName = AttributeName
        };
}
