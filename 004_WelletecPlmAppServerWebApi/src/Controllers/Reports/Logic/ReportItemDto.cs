/*
 * Carries a report-tree item in typed form. The numeric Type and UsageType of ReportItemDao appear
 * here as ReportItemTypes and ObjectUsageTypes, and its numeric favorite flag as a bool.
 */
using Welletec.Plm.AppServer.WebApi.Enums;

namespace Welletec.Plm.AppServer.WebApi.Controllers.Reports.Logic
{
    public sealed class ReportItemDto
    {
        public int Id { get; set; }

        /// <summary>
        /// Nullable here, though ReportItemDao.ParentId is a plain int.
        /// </summary>
        public int? ParentId { get; set; }

        public string Name { get; set; }

        public string? Description { get; set; }

        public ReportItemTypes Type { get; set; }

        public ObjectUsageTypes UsageType { get; set; }

        public string? ProcedureName { get; set; }

        public string? TemplateName { get; set; }
        
        public string? TemplateDescription { get; set; }

        public string? TemplatePath { get; set; }

        public string? TemplateType { get; set; }
        
        public bool IsFavorite { get; set; }

        public Guid? ArchiveGuid { get; set; }

        public Guid? ScriptGuid { get; set; }
    }
}
