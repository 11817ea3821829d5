using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;

namespace Welletec.Plm.AppServer.WebApi.DTO.ConfMetaData
{
    /// <summary>
    /// Request to create a marker. Type is a plain int rather than an enum and is zero when
    /// omitted, and OnlyListItems defaults to false.
    /// </summary>
    public class NewMarkerInputDto
    {
        /// <summary>
        /// Наименование
        /// </summary>
        public string Name { get; set; }
        /// <summary>
        /// Тип
        /// </summary>
        public int Type { get; set; }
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
