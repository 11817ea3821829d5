/*
 * Describes a server report row, marking each property with Column, or with ColumnNullable on
 * Description and FolderId, the two nullable ones; UsageType stays a raw int here.
 */
using Welletec.Plm.Common.Mapping;

namespace Welletec.Plm.AppServer.WebApi.Controllers.Reports.Logic
{
    public sealed class ServerReportDao
    {
        [Column]
        public int Id { get; set; }

        [Column]
        public string Name { get; set; }

        [ColumnNullable]
        public string? Description { get; set; }

        [ColumnNullable]
        public int? FolderId { get; set; }

        [Column]
        public int UsageType { get; set; }

        [Column]
        public Guid ArchiveGuid { get; set; }

        [Column]
        public Guid ScriptGuid { get; set; }
    }
}
