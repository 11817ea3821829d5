using System.ComponentModel.DataAnnotations;

namespace Welletec.Plm.AppServer.WebApi.DTO.ConfMetaData
{
    /// <summary>
    /// Request to change the state found by Name. UpdateIcon marks whether Icon is to be applied
    /// and defaults to false.
    /// </summary>
    public class UpdateStateExInputDto
    {
        /// <summary>
        /// Наименование
        /// </summary>
        public string Name { get; set; }
        /// <summary>
        /// Новое наименование
        /// </summary>
        public string NewName { get; set; }
        /// <summary>
        /// Иконка в формате .bmp (32 x 32 16 бит)
        /// </summary>
        public byte[]? Icon { get; set; }
        /// <summary>
        /// Признак обновления иконки
        /// </summary>
        public bool UpdateIcon { get; set; }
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
