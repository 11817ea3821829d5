using System.ComponentModel.DataAnnotations;
using System.Text.Json.Serialization;

namespace Welletec.Plm.AppServer.WebApi.Controllers.LayoutFiles.Dto;

/// <summary>
/// Targets a single profile, unlike publish and check, which both take an array of profile ids.
/// </summary>
public class UnpublishLayoutInputDto
{
    /// <summary>
    /// Код вида файла компоновки
    /// </summary>
    [Required] 
    public string ViewCode { get; set; }
    /// <summary>
    /// Наименование файла компоновки
    /// </summary>
    [Required]
    public string LayoutName { get; set; }
    /// <summary>             
    /// Идентификатор профиля пользователя
    /// </summary>             
    [Required]
    public int ProfileId { get; set; }
}
