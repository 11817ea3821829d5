/*
 * Describes one report-tree row as read from storage. Each property is bound to an
 * underscore-prefixed column through the Column and ColumnNullable attributes. The type, usage and
 * favorite values are kept as plain numbers. ReportItemDto carries the same fields in typed form.
 */
using Welletec.Plm.Common.Mapping;

namespace Welletec.Plm.AppServer.WebApi.Controllers.Reports.Logic
{
    public sealed class ReportItemDao
    {
        [Column("_ID")]
        public int Id { get; set; }

        [Column("_ID_PARENT")]
        public int ParentId { get; set; }

        /// <summary>
        /// A raw number here; ReportItemDto holds the same value typed as ReportItemTypes, and
        /// UsageType as ObjectUsageTypes.
        /// </summary>
        [Column("_OBJECT_TYPE")]
        public int Type { get; set; }

        [Column("_USED")]
        public int UsageType { get; set; }

        [Column("_OBJECT_NAME")]
        public string Name { get; set; }

        [ColumnNullable("_OBJECT_HINT")]
        public string Description { get; set; }

        [ColumnNullable("_PROC_NAME")]
        public string ProcedureName { get; set; }
        
        [ColumnNullable("_TEMPLATE_NAME")]
        public string TemplateName { get; set; }
        
        [ColumnNullable("_TEMPLATE_DESCRIPTION")]
        public string TemplateDescription { get; set; }
        
        [ColumnNullable("_FILE_NAME")]
        public string TemplatePath { get; set; }
        
        [ColumnNullable("_TEMPLATE_TYPE")]
        public string TemplateType { get; set; }

        /// <summary>
        /// A nullable number, whereas ReportItemDto.IsFavorite is a plain bool.
        /// </summary>
        [ColumnNullable("_IS_FAVORITE")]
        public int? IsFavorite { get; set; }

        [ColumnNullable("_SCRIPT_GUID")]
        public Guid? ScriptGuid { get; set; }

        [ColumnNullable("_ARCHIVE_GUID")]
        public Guid? ArchiveGuid { get; set; }
    }
}
