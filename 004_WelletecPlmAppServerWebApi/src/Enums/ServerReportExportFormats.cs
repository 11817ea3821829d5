/*
 * Export formats for server reports, numbered 1 to 8: the report's own Fpx, then Pdf, Html, Png,
 * Docx, Odt, Xlsx and Ods; 0 has no member, so a default value is no format.
 */
using System.ComponentModel.DataAnnotations;

namespace Welletec.Plm.AppServer.WebApi.Enums
{
    public enum ServerReportExportFormats
    {
        [Display(Name = "Fpx (FastReport)")]
        Fpx = 1,


        [Display(Name = "Pdf (PDF-файл)")]
        Pdf = 2,

        [Display(Name = "Html (HTML-файл)")]
        Html = 3,

        [Display(Name = "Png (изображение)")]
        Png = 4,

        [Display(Name = "Docx (Word)")]
        Docx = 5,


        [Display(Name = "Odt (Open Document)")]
        Odt = 6,

        [Display(Name = "Xlsx (Excel)")]
        Xlsx = 7,

        [Display(Name = "Ods (Open Document Spreadsheet)")]
        Ods = 8
    }
}
