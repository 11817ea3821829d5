using Welletec.Plm.Common.Mapping;

namespace Welletec.Plm.AppServer.WebApi.DTO.WorkFlow.Routes;

/// <summary>
/// Result row of adding a document to a route; one row per object, so a single request can report
/// partial failures.
/// </summary>
public sealed class AddBPDocumentsOutputDto
{
    /// <summary>
    /// Идентификатор маршрута.
    /// </summary>
    [Column("_BPROC_ID")]
    public int RouteId { get; set; }
    
    /// <summary>
    /// Идентификатор объекта документооборота/электронной структуры изделия, который добавляется в подпроцесс дочернего маршрута.
    /// </summary>
    [Column("_DOCUMENT_ID")]
    public int ObjectId { get; set; }
    
    /// <summary>
    /// Идентификатор родительского объекта для заданного объекта электронной структуры.
    /// </summary>
    /// <remarks>
    /// Сигнализирует о том, что объект добавляется в структуру объекта.
    /// Используется в случае добавления объекта из электронной структуры изделия.
    /// </remarks>
    [Column("_LINK_ID")]
    public int ParentObjectId { get; set; }
    
    /// <summary>
    /// Код ошибки. 0 - нет ошибки.
    /// </summary>
    /// <remarks>
    /// 0x00000009 - один из объектов не является спецификацией в случае попытки добавить объекты из спецификации.
    /// <br/>
    /// 0x0000000B - попытка добавить некорректные объекты в составной бизнес-процесс.
    /// </remarks>
    [Column("_ERRCODE")]
    public int ErrorCode { get; set; }
    
    /// <summary>
    /// Сообщение об ошибке. Пустая строка - нет ошибки.
    /// </summary>
    [Column("_ERRMSG")]
    public string ErrorMessage { get; set; } = null!;
}
