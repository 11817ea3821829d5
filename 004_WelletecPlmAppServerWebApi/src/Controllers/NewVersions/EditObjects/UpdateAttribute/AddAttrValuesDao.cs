using Welletec.Plm.Common.Mapping;

namespace Welletec.Plm.AppServer.WebApi.Controllers.NewVersions.EditObjects.UpdateAttribute;

/// <summary>
/// DAO для метода добавления значения для атрибутов версий объектов/связей версий объектов.
/// </summary>
public class AddAttrValuesDao
{
    /// <summary>
    /// Номер начала группой ошибок.
    /// </summary>
    [Column("_INDEX")]
    public int Index { get; set; }

    /// <summary>
    /// Код ошибки.
    /// </summary>
    [ColumnNullable("_ERRCODE")]
    public int? ErrorCode { get; set; }

    /// <summary>
    /// Сообщение об ошибке.
    /// </summary>
    [Column("_ERRMSG")]
    public string? ErrorMessage { get; set; }

    /// <summary>
    /// Идентификатор версии объекта.
    /// </summary>
    [Column("_ID_VERSION")]
    public int VersionId { get; set; }

    /// <summary>
    /// Имя атрибута версии объекта или связи версий объекта.
    /// </summary>
    [Column("_ATTR_NAME")]
    public string AttributeName { get; set; }
}
