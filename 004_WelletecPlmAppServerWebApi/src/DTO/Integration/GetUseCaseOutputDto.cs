/*
 * Row listing one use case: the proxy and document it joins, each by id and name, an optional
 * parent, optional input and output translators and an optional condition group. It also holds an
 * extension list string and create, open and read flags.
 */
using Welletec.Plm.Common.Mapping;

namespace Welletec.Plm.AppServer.WebApi.DTO.Integration
{
    public class GetUseCaseOutputDto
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
        /// Each optional id is an int? under ColumnNullableAttribute, and its paired name column is
        /// a plain string.
        /// </summary>
        [ColumnNullableAttribute("_ID_PARENT")]
        public int? ParentId { get; set; }

        [ColumnAttribute("_PARENTNAME")]
        public string ParentName { get; set; }

        [ColumnAttribute("_DESCRIPTION")]
        public string Description { get; set; }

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

        /// <summary>
        /// Only the condition group's id is read; there is no condition group name column.
        /// </summary>
        [ColumnNullableAttribute("_ID_CONDITION")]
        public int? ConditionGroupId { get; set; }

        /// <summary>
        /// The create, open and read flags are bools, the same as in the other use case rows.
        /// </summary>
        [ColumnAttribute("_CAN_CREATE")]
        public bool CanCreateFiles { get; set; }

        [ColumnAttribute("_CAN_OPEN")]
        public bool CanOpenFiles { get; set; }

        [ColumnAttribute("_CAN_READ")]
        public bool CanReadFiles { get; set; }
    }
}
