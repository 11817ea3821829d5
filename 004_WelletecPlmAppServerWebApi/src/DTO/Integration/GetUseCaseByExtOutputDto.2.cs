/*
 * Output row for a use case found by file extension. It joins each related id with its display
 * name: proxy, document, parent, input and output translators. It also carries the condition group
 * id and the proxy's create, open and read permissions.
 */
using Welletec.Plm.Common.Mapping;

namespace Welletec.Plm.AppServer.WebApi.DTO.Integration
{
    public class GetUseCaseByExtOutputDto
    {
        [Column("_ID")]
        public int Id { get; set; }
        [Column("_ID_PROXY")] 
        public int ProxyId { get; set; }
        [Column("_PROXYNAME")]
        public string ProxyName { get; set; }
        [Column("_ID_DOCUMENT")]
        public int DocumentId { get; set; }
        [Column("_DOCNAME")]
        public string DocumentName { get; set; }
        /// <summary>
        /// Each optional id (parent, both translators, condition group) uses ColumnNullable with
        /// int?, while the matching name column is a plain string tagged Column.
        /// </summary>
        [ColumnNullable("_ID_PARENT")]
        public int? ParentId { get; set; }
        [Column("_PARENTNAME")]
        public string ParentName { get; set; }
        [Column("_DESCRIPTION")]
        public string Description { get; set; }
        /// <summary>
        /// ExtensionsList is one string, as in AddUseCaseInputDto, not a collection.
        /// </summary>
        [Column("_EXTENSION")]
        public string ExtensionsList { get; set; }
        [ColumnNullable("_ID_INTRANSLATOR")]
        public int? InputTranslatorId { get; set; }
        [Column("_NAME_INTRANSLATOR")]
        public string InputTranslatorName { get; set; }
        [ColumnNullable("_ID_OUTRANSLATOR")]
        public int? OutputTranslatorId { get; set; }
        [Column("_NAME_OUTRANSLATOR")]
        public string OutputTranslatorName { get; set; }
        [ColumnNullable("_ID_CONDITION")]
        public int? ConditionGroupId { get; set; }
        /// <summary>
        /// These flags are bools, although GetProxiesOutputDto reads the same column names into
        /// ints.
        /// </summary>
        [Column("_CAN_CREATE")]
        public bool CanCreateFiles { get; set; }
        [Column("_CAN_OPEN")]
        public bool CanOpenFiles { get; set; }
        [Column("_CAN_READ")]
        public bool CanReadFiles { get; set; }
    }
}
