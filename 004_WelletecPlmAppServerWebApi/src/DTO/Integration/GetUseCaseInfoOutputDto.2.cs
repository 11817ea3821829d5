/*
 * Describes one use case in full. It holds the use case and proxy ids; the proxy's name, module
 * and content; the document and an optional parent; the description and extension list; the input
 * and output translators with their names, language types and contents; a condition group; and
 * three bool abilities.
 */
using Microsoft.AspNetCore.Mvc;
using System.Data.Common;
using System.Runtime.InteropServices.ComTypes;

using Welletec.Plm.Common;
using Welletec.Plm.AppServer.WebApi.Helpers;
using Welletec.Plm.AppServer.WebApi.Helpers.Dispatcher;
using Welletec.Plm.AppServer.WebApi.Infrastructure;
using Welletec.Plm.AppServer.WebApi.Common;
using Welletec.Plm.Common.Mapping;

namespace Welletec.Plm.AppServer.WebApi.DTO.Integration
{
    public class GetUseCaseInfoOutputDto
    {
        [Column("_ID")]
        public int Id { get; set; }

        [Column("_ID_PROXY")]
        public int ProxyId { get; set; }

        [Column("_PROXYNAME")]
        public string? ProxyName { get; set; }

        [Column("_PROXYMODULE")]
        public string? ProxyModuleName { get; set; }

        /// <summary>
        /// The content columns hold byte arrays: ProxyContent here, and InputTranslatorContent and
        /// OutputTranslatorContent below. Each of them is nullable.
        /// </summary>
        [Column("_PROXYCONTENT")]
        public byte[]? ProxyContent { get; set; }

        [Column("_ID_DOCUMENT")]
        public int DocumentId { get; set; }

        [Column("_DOCNAME")]
        public string? DocumentName { get; set; }

        /// <summary>
        /// These properties use ColumnNullable with an int? type, so ParentId and the translator
        /// ids and language types can hold null instead of a number.
        /// </summary>
        [ColumnNullable("_ID_PARENT")]
        public int? ParentId { get; set; }

        [Column("_PARENTNAME")]
        public string? ParentName { get; set; }

        [Column("_DESCRIPTION")]
        public string? Description { get; set; }

        [Column("_EXTENSION")]
        public string? ExtensionsList { get; set; }

        [ColumnNullable("_ID_INTRANSLATOR")]
        public int? InputTranslatorId { get; set; }

        [Column("_INTRANS_NAME")]
        public string? InputTranslatorName { get; set; }

        [ColumnNullable("_INTRANS_LANG")]
        public int? InputTranslatorLanguageType { get; set; }

        [Column("_INTRANS_CONTENT")]
        public byte[]? InputTranslatorContent { get; set; }

        [ColumnNullable("_ID_OUTRANSLATOR")]
        public int? OutputTranslatorId { get; set; }

        [Column("_OUTRANS_NAME")]
        public string? OutputTranslatorName { get; set; }

        [ColumnNullable("_OUTRANS_LANG")]
        public int? OutputTranslatorLanguageType { get; set; }

        [Column("_OUTRANS_CONTENT")]
        public byte[]? OutputTranslatorContent { get; set; }

        /// <summary>
        /// ConditionGroupId is a plain int under Column with an initializer of 0, whereas
        /// GetUseCaseOutputDto declares the same _ID_CONDITION column as a nullable int under
        /// ColumnNullable.
        /// </summary>
        [Column("_ID_CONDITION")]
        public int ConditionGroupId { get; set; } = 0;

        /// <summary>
        /// The three ability columns map to bool properties, the same three that
        /// SetProxyAbilityInputDto sends.
        /// </summary>
        [Column("_CAN_CREATE")]
        public bool CanCreateFiles { get; set; }

        [Column("_CAN_OPEN")]
        public bool CanOpenFiles { get; set; }

        [Column("_CAN_READ")]
        public bool CanReadFiles { get; set; }
    }
}
