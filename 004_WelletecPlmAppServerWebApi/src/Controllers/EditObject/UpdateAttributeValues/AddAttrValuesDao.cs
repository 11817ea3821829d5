/*
 * Holds one result row from an attribute-value update, identified by version id and attribute
 * name, and converts it to the output DTO. Whether the row succeeded depends only on whether an
 * error code is present.
 */
using Welletec.Plm.AppServer.WebApi.DTO.EditObject;
using Welletec.Plm.Common.Mapping;

namespace Welletec.Plm.AppServer.WebApi.Controllers.EditObject.UpdateAttributeValues;

public class AddAttrValuesDao
{
    [Column("_INDEX")]
    public int Index { get; set; }

    /// <summary>
    /// Null means success. Any value, zero included, marks the row as failed: code 5 with a blank
    /// message becomes "Ошибка 5: Сообщение об ошибке отсутствует".
    /// </summary>
    [ColumnNullable("_ERRCODE")]
    public int? ErrorCode { get; set; }

    [Column("_ERRMSG")]
    public string? ErrorMessage { get; set; }

    [Column("_ID_VERSION")]
    public int VersionId { get; set; }

    [Column("_ATTR_NAME")]
    public string AttributeName { get; set; }

    /// <summary>
    /// Преобразование экземпляра dao-объекта в экземпляр dto-объекта.
    /// </summary>
    /// <returns>Экземпляр dto-объекта с необходимыми данными.</returns>
    public UpAttrValuesByIdsOutputDto ConvertToDto() =>
        new()
        {
            IsSuccess = !ErrorCode.HasValue,
            ErrorMessage = ErrorCode is not null
                ? $"Ошибка {ErrorCode}: {(string.IsNullOrWhiteSpace(ErrorMessage) ? "Сообщение об ошибке отсутствует" : ErrorMessage)}"
                : null,
            VersionId = VersionId,
            AttributeName = AttributeName
        };
}
