/*
 * Describes one use case in summary: ids and names for the proxy, document, parent and
 * translators, plus the description, extension list, condition group and three abilities. It has
 * none of the byte content columns of the detailed use case row.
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
    public class GetUseCaseOutputDto
    {
        [Column("_ID")]
        public int Id { get; set; }

        [Column("_ID_PROXY")]
        public int ProxyId { get; set; }

        [Column("_PROXYNAME")]
        public string? ProxyName { get; set; }

        [Column("_ID_DOCUMENT")]
        public int DocumentId { get; set; }

        [Column("_DOCNAME")]
        public string? DocumentName { get; set; }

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

        /// <summary>
        /// Translator names come from the _NAME_INTRANSLATOR and _NAME_OUTRANSLATOR columns, not
        /// the _INTRANS_NAME and _OUTRANS_NAME columns of the detailed row. The two row types
        /// therefore expect different column names for the same values.
        /// </summary>
        [Column("_NAME_INTRANSLATOR")]
        public string? InputTranslatorName { get; set; }

        [ColumnNullable("_ID_OUTRANSLATOR")]
        public int? OutputTranslatorId { get; set; }

        [Column("_NAME_OUTRANSLATOR")]
        public string? OutputTranslatorName { get; set; }

        /// <summary>
        /// ConditionGroupId is nullable here and tagged ColumnNullable, so it can hold null where
        /// the detailed row holds 0.
        /// </summary>
        [ColumnNullable("_ID_CONDITION")]
        public int? ConditionGroupId { get; set; }

        [Column("_CAN_CREATE")]
        public bool CanCreateFiles { get; set; }

        [Column("_CAN_OPEN")]
        public bool CanOpenFiles { get; set; }

        [Column("_CAN_READ")]
        public bool CanReadFiles { get; set; }
    }
}
