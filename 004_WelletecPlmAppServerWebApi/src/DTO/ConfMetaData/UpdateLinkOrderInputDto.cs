using System.ComponentModel.DataAnnotations;

namespace Welletec.Plm.AppServer.WebApi.DTO.ConfMetaData
{
    // ReSharper disable once InconsistentNaming
    public class UpdateLinkOrderInputDto
    {
        /// <summary>
        /// Новый порядковый номер
        /// </summary>
        public int NewOrder { get; set; }
    }
}
