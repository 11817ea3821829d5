using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using Microsoft.AspNetCore.Mvc.ModelBinding;
using Welletec.Plm.AppServer.WebApi.Enums;

namespace Welletec.Plm.AppServer.WebApi.DTO.ConfMetaData
{
    /// <summary>
    /// Request to create an attribute. Reference properties stay null when the body omits them,
    /// DefAccess and System default to zero, and OnlyListItems defaults to false.
    /// </summary>
    public class NewAttributeInputDto
    {
        /// <summary>
        /// Наименование
        /// </summary>
        public string Name { get; set; }
        /// <summary>
        /// Тип
        /// </summary>
        public AttributeTypes Type { get; set; }
        /// <summary>
        /// Значение по умолчанию
        /// </summary>
        public string DefValue { get; set; }
        /// <summary>
        /// Источник документа
        /// </summary>
        public string Source { get; set; }
        /// <summary>
        /// Метод
        /// </summary>
        public string Method { get; set; }
        /// <summary>
        /// Список
        /// </summary>
        public string List { get; set; }
        /// <summary>
        /// Доступ по умолчанию
        /// </summary>
        public int DefAccess { get; set; }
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
