using System.ComponentModel.DataAnnotations;

namespace Welletec.Plm.AppServer.WebApi.Controllers.LayoutFiles.Dto;

/// <summary>
/// The content is stored as UTF-8 bytes, under the source file name LayoutName + ".json.txt", in
/// each listed profile.
/// </summary>
public class PublishLayoutInputDto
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
    /// Массив идентификаторов профилей пользователя
    /// </summary>
    [Required]
    public int[] ProfileToIds { get; set; }
    /// <summary>
    /// Содержимое файла компоновки
    /// </summary>
    [Required]
    public string LayoutFileContent { get; set; }
}
