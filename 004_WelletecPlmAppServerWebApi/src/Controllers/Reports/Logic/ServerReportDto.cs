/*
 * Carries the same server report fields as the row shape, but types UsageType as the
 * ObjectUsageTypes enum instead of an int, with no logic.
 */
using Welletec.Plm.AppServer.WebApi.Enums;

namespace Welletec.Plm.AppServer.WebApi.Controllers.Reports.Logic
{
    public sealed class ServerReportDto
    {
        public int Id { get; set; }

        public string Name { get; set; }

        public string? Description { get; set; }

        public int? FolderId { get; set; }

        public ObjectUsageTypes UsageType { get; set; }

        public Guid ArchiveGuid { get; set; }

        public Guid ScriptGuid { get; set; }
    }
}
