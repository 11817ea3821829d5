using System.ComponentModel.DataAnnotations;

namespace Welletec.Plm.AppServer.WebApi.Controllers.LayoutFiles.Dto;

/// <summary>
/// Входной объект метода снятия публикции компоновки пользовательского интерфейса просмотра.
/// </summary>
public class UnpublishLayoutInputDto
{
    /// <summary>
    /// Код вида пользовательского интерфейса просмотра, для которого необходимо снять публикцию компоновки.
    /// </summary>
    [Required]
    public string ViewCode { get; set; }

    /// <summary>
    /// Имя компоновки пользовательского интерфейса просмотра.
    /// </summary>
    [Required]
    public string LayoutName { get; set; }

    /// <summary>
    /// Идентификатор профиля пользователей, для которого необходимо снять публикцию компоновки.
    /// </summary>
    [Required]
    public int ProfileId { get; set; }
}
