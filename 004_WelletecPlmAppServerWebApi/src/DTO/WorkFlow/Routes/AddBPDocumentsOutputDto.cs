using Welletec.Plm.Common.Mapping;

namespace Welletec.Plm.AppServer.WebApi.DTO.WorkFlow.Routes;

/// <summary>
/// Check ErrorCode before using the ids. Per its summary, 0 means success, and any other value
/// comes with a description in ErrorMessage.
/// </summary>
public sealed class AddBPDocumentsOutputDto
{
    /// <summary>
    /// ID БП
    /// </summary>
    [Column("_BPROC_ID")]
    public int RouteId { get; set; }

    /// <summary>
    /// ID документа
    /// </summary>
    [Column("_DOCUMENT_ID")]
    public int ObjectId { get; set; }

    /// <summary>
    /// ID связи
    /// </summary>
    [Column("_LINK_ID")]
    public int ParentObjectId { get; set; }

    /// <summary>
    /// Код ошибки (0 - в случае успешного выполнения)
    /// </summary>
    [Column("_ERRCODE")]
    public int ErrorCode { get; set; }

    /// <summary>
    /// Сообщение с описанием ошибки
    /// </summary>
    [Column("_ERRMSG")]
    public string ErrorMessage { get; set; }
}
