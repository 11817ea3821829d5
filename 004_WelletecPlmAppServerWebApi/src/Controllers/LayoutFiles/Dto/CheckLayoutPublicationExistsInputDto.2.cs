using System.ComponentModel.DataAnnotations;

namespace Welletec.Plm.AppServer.WebApi.Controllers.LayoutFiles.Dto;

/// <summary>
/// ViewCode and LayoutName together form the key WebClient.Layout.{ViewCode}.{LayoutName}, which is
/// checked in every listed profile.
/// </summary>
public class CheckLayoutPublicationExistsInputDto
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
    /// Массив идентификаторов профилей пользователя, для которых необходимо проверить существование фалов компоновок 
    /// </summary>             
    [Required]
    public int[] ProfileToIds { get; set; }
}
