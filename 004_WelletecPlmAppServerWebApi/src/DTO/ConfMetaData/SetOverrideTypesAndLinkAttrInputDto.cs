using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;

namespace Welletec.Plm.AppServer.WebApi.DTO.ConfMetaData
{
    /// <summary>
    /// Override of an attribute on a type link, chosen by link id rather than by type names.
    /// Nullable fields may be omitted, and OnlyListItems defaults to false.
    /// </summary>
    public sealed class SetOverrideTypesAndLinkAttrInputDto
    {
        /// <summary>
        /// Идентификатор связи родительского и дочернего типов.
        /// </summary>
        public int TypeTypeLinkId { get; set; }
        /// <summary>
        /// Наименование переопределяемого атрибута.
        /// </summary>
        public string AttributeName { get; set; }
        /// <summary>
        /// Значение по умолчанию.
        /// </summary>
        public string? DefaultValue { get; set; }
        /// <summary>
        /// Наименование списка значений.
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
