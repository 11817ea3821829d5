/*
 * Kinds of entry in the report tree: a folder (0, the default), or an SQL report, Fast report or
 * server-run report.
 */
using System.ComponentModel.DataAnnotations;

namespace Welletec.Plm.AppServer.WebApi.Enums
{
    public enum ReportItemTypes
    {
        [Display(Name = "Папка")]
        Folder,

        [Display(Name = "Sql-отчет")]
        SqlReport,

        [Display(Name = "Fast-отчет")]
        FastReport,

        [Display(Name = "Отчет на сервере")]
        ServerReport
    }
}
