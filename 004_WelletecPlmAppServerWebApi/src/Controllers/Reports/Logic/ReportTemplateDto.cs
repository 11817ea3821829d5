/*
 * Holds a report template's id, name, optional description, file name, path, type and optional
 * archive Guid as settable properties, with no logic.
 */
namespace Welletec.Plm.AppServer.WebApi.Controllers.Reports.Logic
{
    public sealed class ReportTemplateDto
    {
        public int Id { get; set; }

        public string Name { get; set; }

        public string? Description { get; set; }

        public string FileName { get; set; }

        public string FilePath { get; set; }

        public string Type { get; set; }

        public Guid? ArchiveGuid { get; set; }
    }
}
