/*
 * Detailed record of one use case. Beyond the fields of the use case listing, it carries the
 * proxy's module name and content bytes. For each of the input and output translators, it also
 * carries the name, language and content bytes.
 */
using Welletec.Plm.AppServer.WebApi.Enums;
using Welletec.Plm.Common.Mapping;

namespace Welletec.Plm.AppServer.WebApi.DTO.Integration
{
    public class GetUseCaseInfoOutputDto
    {
        [ColumnAttribute("_ID")]
        public int Id { get; set; }

        [ColumnAttribute("_ID_PROXY")]
        public int ProxyId { get; set; }

        [ColumnAttribute("_PROXYNAME")]
        public string ProxyName { get; set; }

        [ColumnAttribute("_PROXYMODULE")]
        public string ProxyModuleName { get; set; }

        /// <summary>
        /// ProxyContent and both translator contents are byte arrays, so each one is held whole in
        /// memory.
        /// </summary>
        [ColumnAttribute("_PROXYCONTENT")]
        public byte[] ProxyContent { get; set; }

        [ColumnAttribute("_ID_DOCUMENT")]
        public int DocumentId { get; set; }

        [ColumnAttribute("_DOCNAME")]
        public string DocumentName { get; set; }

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

        /// <summary>
        /// Translator names come from _INTRANS_NAME and _OUTRANS_NAME here, not from the
        /// _NAME_INTRANSLATOR and _NAME_OUTRANSLATOR columns the use case listing reads.
        /// </summary>
        [ColumnAttribute("_INTRANS_NAME")]
        public string InputTranslatorName { get; set; }

        /// <summary>
        /// Each translator language is a nullable ProxyTranslatorLanguageTypes under
        /// ColumnNullableAttribute, matching the nullable translator id next to it.
        /// </summary>
        [ColumnNullableAttribute("_INTRANS_LANG")]
        public ProxyTranslatorLanguageTypes? InputTranslatorLanguageType { get; set; }

        [ColumnAttribute("_INTRANS_CONTENT")]
        public byte[] InputTranslatorContent { get; set; }

        [ColumnNullableAttribute("_ID_OUTRANSLATOR")]
        public int? OutputTranslatorId { get; set; }

        [ColumnAttribute("_OUTRANS_NAME")]
        public string OutputTranslatorName { get; set; }

        [ColumnNullableAttribute("_OUTRANS_LANG")]
        public ProxyTranslatorLanguageTypes? OutputTranslatorLanguageType { get; set; }

        [ColumnAttribute("_OUTRANS_CONTENT")]
        public byte[] OutputTranslatorContent { get; set; }

        /// <summary>
        /// ConditionGroupId is a non-nullable int under plain ColumnAttribute here, whereas the use
        /// case listing declares it as int? with ColumnNullableAttribute.
        /// </summary>
        [ColumnAttribute("_ID_CONDITION")]
        public int ConditionGroupId { get; set; }

        [ColumnAttribute("_CAN_CREATE")]
        public bool CanCreateFiles { get; set; }

        [ColumnAttribute("_CAN_OPEN")]
        public bool CanOpenFiles { get; set; }

        [ColumnAttribute("_CAN_READ")]
        public bool CanReadFiles { get; set; }
    }
}
