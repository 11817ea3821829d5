using System.ComponentModel.DataAnnotations;

namespace Welletec.Plm.AppServer.WebApi.DTO.WorkFlow.Routes;

/// <summary>
/// Only ParentObjectId may be left null. ObjectId is a plain int and is marked required.
/// </summary>
public sealed class AddBPDocumentsInputDto
{
    /// <summary>
    /// Идентификатор объекта, который нужно прикрепить к процессу
    /// </summary>
    [Required]
    public int ObjectId { get; set; }
    
    /// <summary>
    /// Вид связи объекта с процессом, если не указан, то используется вид связи по умолчанию
    /// </summary>
    public int? ParentObjectId { get; set; }
}
