/*
 * Row describing one use case: the proxy and document it joins, each by id and name, an optional
 * parent, and optional input and output translators. It also holds an optional condition group, an
 * extension list and the create, open and read flags.
 */
using Welletec.Plm.Common.Mapping;

namespace Welletec.Plm.AppServer.WebApi.DTO.Integration
{
    public class GetUseCaseByExtOutputDto
    {
        [ColumnAttribute("_ID")]
        public int Id { get; set; }

        [ColumnAttribute("_ID_PROXY")]
        public int ProxyId { get; set; }

        [ColumnAttribute("_PROXYNAME")]
        public string ProxyName { get; set; }

        [ColumnAttribute("_ID_DOCUMENT")]
        public int DocumentId { get; set; }

        [ColumnAttribute("_DOCNAME")]
        public string DocumentName { get; set; }

        /// <summary>
        /// Optional ids are int? under ColumnNullableAttribute, while their paired names, such as
        /// _PARENTNAME, use plain ColumnAttribute on a string.
        /// </summary>
        [ColumnNullableAttribute("_ID_PARENT")]
        public int? ParentId { get; set; }

        [ColumnAttribute("_PARENTNAME")]
        public string ParentName { get; set; }

        [ColumnAttribute("_DESCRIPTION")]
        public string Description { get; set; }

        /// <summary>
        /// The _EXTENSION column is kept as one string; it is not split into parts here.
        /// </summary>
        [ColumnAttribute("_EXTENSION")]
        public string ExtensionsList { get; set; }

        [ColumnNullableAttribute("_ID_INTRANSLATOR")]
        public int? InputTranslatorId { get; set; }

        [ColumnAttribute("_NAME_INTRANSLATOR")]
        public string InputTranslatorName { get; set; }

        [ColumnNullableAttribute("_ID_OUTRANSLATOR")]
        public int? OutputTranslatorId { get; set; }

        [ColumnAttribute("_NAME_OUTRANSLATOR")]
        public string OutputTranslatorName { get; set; }

        [ColumnNullableAttribute("_ID_CONDITION")]
        public int? ConditionGroupId { get; set; }

        /// <summary>
        /// The three ability flags are bools, unlike the int flags of the template rows.
        /// </summary>
        [ColumnAttribute("_CAN_CREATE")]
        public bool CanCreateFiles { get; set; }

        [ColumnAttribute("_CAN_OPEN")]
        public bool CanOpenFiles { get; set; }

        [ColumnAttribute("_CAN_READ")]
        public bool CanReadFiles { get; set; }
    }
}
