using System.ComponentModel.DataAnnotations;

namespace Welletec.Plm.AppServer.Report.Models.Enum
{
    /// <summary>
    /// Поддерживаемые на серверной части типы отчётов "ПолиНом"
    /// </summary>
    public enum ServerReportTypes
    {
        /// <summary>
        /// Документ в формате Microsoft Word 
        /// </summary>
        [Display(Name = "docx")] Docx = 1,

        /// <summary>
        /// Документ в формате Fast Report
        /// </summary>
        [Display(Name = "frx")] Frx,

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
        [Display(Name = "xlsx")] Xlsx,
    }
}
