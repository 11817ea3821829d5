using System.ComponentModel.DataAnnotations;

namespace Welletec.Plm.AppServer.Report.Models.Enum
{
    /// <summary>
    /// Типы экспортируемых на серверной части отчётов "ПолиНом"
    /// </summary>
    public enum ExportServerReportFormats
    {
        /// <summary>
        /// Документ в формате Fast Report
        /// </summary>
        [Display(Name = "fpx")] Fpx,

        /// <summary>
        /// Документ в формате Microsoft Word
        /// </summary>
        [Display(Name = "docx")] Docx,

        /// <summary>
        /// Документ в формате Pdf
        /// </summary>
        [Display(Name = "pdf")] Pdf,

        /// <summary>
        /// Документ в формате Html
        /// </summary>
        [Display(Name = "html")] Html,

        /// <summary>
        /// Изображение
        /// </summary>
        [Display(Name = "image")] Image,

        /// <summary>
        /// Документ в формате OpenDocument Text
        /// </summary>
        [Display(Name = "odt")] Odt,

        /// <summary>
        /// Документ в формате OpenDocument Spreadsheet
        /// </summary>
        [Display(Name = "ods")] Ods,

        /// <summary>
        /// Документ в формате Microsoft Excel
        /// </summary>
        [Display(Name = "xlsx")] Xlsx
    }
}
