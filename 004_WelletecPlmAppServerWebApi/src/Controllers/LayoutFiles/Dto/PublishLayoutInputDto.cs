using System.ComponentModel.DataAnnotations;

namespace Welletec.Plm.AppServer.WebApi.Controllers.LayoutFiles.Dto;

/// <summary>
/// Входной объект метода публикации компоновки пользовательского интерфейса просмотра.
/// </summary>
public class PublishLayoutInputDto
{
    /// <summary>
    /// Код вида пользовательского интерфейса просмотра, для которого опубликовывается компоновка.
    /// </summary>
    [Required]
    public string ViewCode { get; set; }

    /// <summary>
    /// Имя компоновки пользовательского интерфейса просмотра.
    /// </summary>
    [Required]
    public string LayoutName { get; set; }

    /// <summary>
    /// Список идентификаторов профилей пользователей, которым необходимо опубликовывать компоновку.
    /// </summary>
    [Required]
    public int[] ProfileToIds { get; set; }

    /// <summary>
    /// Содержимое файла компоновки.
    /// </summary>
    [Required]
    public string LayoutFileContent { get; set; }
}
