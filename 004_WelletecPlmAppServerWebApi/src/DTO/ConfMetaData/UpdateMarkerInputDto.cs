using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;

namespace Welletec.Plm.AppServer.WebApi.DTO.ConfMetaData
{
    /// <summary>
    /// Request to change the marker found by Name, with NewName carrying the new name. There is no
    /// Type field, unlike in NewMarkerInputDto.
    /// </summary>
    public class UpdateMarkerInputDto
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
        /// Значение по умолчанию
        /// </summary>
        public string DefaultValue { get; set; }
        /// <summary>
        /// Список
        /// </summary>
        public string List { get; set; }
        /// <summary>
        /// Признак использования только значений справочника
        /// </summary>
        public bool OnlyListItems { get; set; }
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
