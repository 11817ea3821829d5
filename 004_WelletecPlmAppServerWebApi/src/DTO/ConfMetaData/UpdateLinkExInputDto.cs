using System.ComponentModel.DataAnnotations;

namespace Welletec.Plm.AppServer.WebApi.DTO.ConfMetaData
{
    /// <summary>
    /// Request to change the link found by Name. The separate UpdateIcon flag marks whether Icon is
    /// meant to be applied, and it defaults to false when omitted.
    /// </summary>
    public class UpdateLinkExInputDto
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
        /// Обратное наименование
        /// </summary>
        public string? InverseName { get; set; }
        /// <summary>
        /// Порядок
        /// </summary>
        public int? Order { get; set; }
        /// <summary>
        /// Иконка в формате .bmp (32 x 32 16 бит)
        /// </summary>
        public byte[] Icon { get; set; }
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
