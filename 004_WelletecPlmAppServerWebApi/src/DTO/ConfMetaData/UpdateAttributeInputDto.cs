using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using Welletec.Plm.AppServer.WebApi.Enums;

namespace Welletec.Plm.AppServer.WebApi.DTO.ConfMetaData
{
    /// <summary>
    /// Request to change the attribute found by Name. Type and DefAccess are nullable and can be
    /// omitted. System and OnlyListItems are not nullable, so they fall back to zero and false when
    /// missing.
    /// </summary>
    public class UpdateAttributeInputDto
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
        /// Тип
        /// </summary>
        public AttributeTypes? Type { get; set; }
        /// <summary>
        /// Значение по умолчанию
        /// </summary>
        public string? DefValue { get; set; }
        /// <summary>
        /// Источник документа
        /// </summary>
        public string? Source { get; set; }
        /// <summary>
        /// Метод
        /// </summary>
        public string? Method { get; set; }
        /// <summary>
        /// Список
        /// </summary>
        public string List { get; set; }
        /// <summary>
        /// Доступ по умолчанию
        /// </summary>
        public int? DefAccess { get; set; }
        /// <summary>
        /// Признак использования только значений справочника
        /// </summary>
        public bool OnlyListItems { get; set; }
        /// <summary>
        /// Признак системного атрибута
        /// </summary>
        public int System { get; set; }
    }
}
