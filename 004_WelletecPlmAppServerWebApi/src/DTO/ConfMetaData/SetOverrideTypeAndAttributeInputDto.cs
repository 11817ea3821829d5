using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;

namespace Welletec.Plm.AppServer.WebApi.DTO.ConfMetaData
{
    /// <summary>
    /// Override of an attribute's settings for one type, chosen by names. Nullable strings may be
    /// omitted, and OnlyListItems is always present, defaulting to false.
    /// </summary>
    public sealed class SetOverrideTypeAndAttributeInputDto
    {
        /// <summary>
        /// Наименование типа объекта.
        /// </summary>
        public string TypeName { get; set; }
        /// <summary>
        /// Наименование переопределяемого атрибута объекта.
        /// </summary>
        public string AttributeName { get; set; }
        /// <summary>
        /// Значение по умолчанию.
        /// </summary>
        public string? DefaultValue { get; set; }
        /// <summary>
        /// Наименование списка.
        /// </summary>
        public string? List { get; set; }
        /// <summary>
        /// Признак использования только значений справочника.
        /// </summary>
        public bool OnlyListItems { get; set; }
        /// <summary>
        /// Описание.
        /// </summary>
        public string? Description { get; set; }
    }
}
