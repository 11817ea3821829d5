using Microsoft.AspNetCore.Http;
using System.ComponentModel.DataAnnotations;

namespace Welletec.Plm.AppServer.WebApi.DTO.SecondaryView;

/// <summary>
/// Content is an uploaded form file, so this request is bound from form data, not JSON.
/// </summary>
public class SaveSecondaryViewInputDto
{
    /// <summary>
    /// Ид документа
    /// </summary>
    [Required]
    public int DocumentId { get; set; }
    
    /// <summary>
    /// Имя файла
    /// </summary>
    [Required]
    public string FileName { get; set; }
    
    /// <summary>
    /// Содержимое
    /// </summary>
    [Required]
    public IFormFile Content { get; set; }
}
