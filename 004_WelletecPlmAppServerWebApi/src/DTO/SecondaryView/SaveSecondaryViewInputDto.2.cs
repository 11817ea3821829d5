using System.ComponentModel.DataAnnotations;

using Microsoft.AspNetCore.Http;

namespace Welletec.Plm.AppServer.WebApi.DTO.SecondaryView
{
    /// <summary>
    /// Входной DTO SaveSecondaryView.
    /// </summary>
    public class SaveSecondaryViewInputDto
    {
        /// <summary>
        /// Идентификатор документа.
        /// </summary>
        [Required]
        public int DocumentId { get; set; }

        /// <summary>
        /// Имя файла вторичного представления.
        /// </summary>
        [Required]
        public string FileName { get; set; }

        /// <summary>
        /// Файл вторичного представления.
        /// </summary>
        [Required]
        public IFormFile Content { get; set; }
    }
}
