using System.ComponentModel.DataAnnotations;

namespace Welletec.Plm.AppServer.WebApi.Controllers.LayoutFiles.Dto;

/// <summary>
/// Входной объект метода проверки существования опубликованной компоновки пользовательского интерфейса просмотра.
/// </summary>
public class CheckLayoutPublicationExistsInputDto
{
    /// <summary>
    /// Код вида пользовательского интерфейса просмотра.
    /// </summary>
    [Required]
    public string ViewCode { get; set; }

    /// <summary>
    /// Имя компоновки пользовательского интерфейса просмотра.
    /// </summary>
    [Required]
    public string LayoutName { get; set; }

    /// <summary>
    /// Список идентификаторов профилей пользователей, которым нужно опубликовать компоновку пользовательского интерфейса просмотра.
    /// </summary>
    [Required]
    public int[] ProfileToIds { get; set; }
}
