using System.ComponentModel.DataAnnotations;

namespace Welletec.Plm.AppServer.WebApi.DTO.ConfMetaData
{
    /// <summary>
    /// Request to create a state. SaveHistory defaults to false when the body omits it.
    /// </summary>
    public class NewStateInputDto
    {
        /// <summary>
        /// Наименование
        /// </summary>
        public string Name { get; set; }
        /// <summary>
        /// Иконка в формате .bmp (32 x 32 16 бит)
        /// </summary>
        public byte[]? Icon { get; set; }
        /// <summary>
        /// Признак: сохранять историю текущего состояния
        /// </summary>
        public bool SaveHistory { get; set; }
    }
}
