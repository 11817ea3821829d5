/*
 * Maps one stored report template row: id and name come from required columns, every other value
 * from a column that may be null, and the archive guid stays null when its column is.
 */
using Welletec.Plm.Common.Mapping;

namespace Welletec.Plm.AppServer.WebApi.Controllers.Reports.Logic
{
    /// <summary>
    /// Row shape of a report template as read from storage.
    /// </summary>
    public sealed class ReportTemplateDao
    {
        [Column("_REPORT_TEMPLATE_ID")]
        public int Id { get; set; }

        [Column("_REPORT_TEMPLATE_NAME")]
        public string Name { get; set; }

        [ColumnNullable("_DESCRIPTION")]
        public string Description { get; set; }

        [ColumnNullable("_FILE_NAME")]
        public string FileName { get; set; }

        [ColumnNullable("_FILE_PATH")]
        public string FilePath { get; set; }

        [ColumnNullable("_REPORT_TEMPLATE_TYPE")]
        public string Type { get; set; }

        [ColumnNullable("_ARCHIVE_GUID")]
        public Guid? ArchiveGuid { get; set; }
    }
}
