using System.ComponentModel.DataAnnotations;

namespace Welletec.Plm.AppServer.WebApi.DTO.ConfMetaData
{
    /// <summary>
    /// Request to create a state with an alias and a description. Unlike NewStateInputDto, it has
    /// no SaveHistory flag.
    /// </summary>
    public class NewStateExInputDto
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
        /// Псевдоним
        /// </summary>
        public string Alias { get; set; }
        /// <summary>
        /// Описание
        /// </summary>
        public string Description { get; set; }
    }
}
