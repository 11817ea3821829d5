/*
 * Defines a closed set of eight export formats, each a fixed Entity<int> with an id, display name,
 * file extension and matching enum value. The constructor is private, so instances exist only as
 * the static fields. _all gathers them for All and for the id search in FromId, while FromEnum
 * maps the enum through a switch. ConvertToDto and ConvertToDao copy the id, name and extension
 * but not the enum value.
 */
using Welletec.Plm.AppServer.WebApi.DTO.Report;
using Welletec.Plm.AppServer.WebApi.Enums;
using CSharpFunctionalExtensions;

namespace Welletec.Plm.AppServer.WebApi.Controllers.Reports.Logic
{
    public sealed class ServerReportExportFormat : Entity<int>
    {
        /// <summary>
        /// The ids 1 to 8 given here are the keys FromId searches for.
        /// </summary>
        public static readonly ServerReportExportFormat Fpx = new(1, "Файл отчёта FastReport", ".fpx", ServerReportExportFormats.Fpx);

        public static readonly ServerReportExportFormat Pdf = new(2, "Документ PDF", ".pdf", ServerReportExportFormats.Pdf);

        public static readonly ServerReportExportFormat Html = new(3, "Страница HTML", ".html", ServerReportExportFormats.Html);

        public static readonly ServerReportExportFormat Png = new(4, "Изображение в формате PNG", ".png", ServerReportExportFormats.Png);

        public static readonly ServerReportExportFormat Docx = new(5, "Документ Microsoft Word", ".docx", ServerReportExportFormats.Docx);
        
        public static readonly ServerReportExportFormat Odt = new(6, "Документ LibreOffice Writer", ".odt", ServerReportExportFormats.Odt);
        
        public static readonly ServerReportExportFormat Xlsx = new(7, "Документ Microsoft Excel", ".xlsx", ServerReportExportFormats.Xlsx);
        
        public static readonly ServerReportExportFormat Ods = new(8, "Документ LibreOffice Calc", ".ods", ServerReportExportFormats.Ods);

        /// <summary>
        /// This field must stay below the fields it lists, because static initializers run in
        /// textual order; placed above them, it would be filled with nulls.
        /// </summary>
        private static readonly ServerReportExportFormat[] _all = [Fpx, Pdf, Html, Png, Docx, Odt, Xlsx, Ods];

        public string Name { get; }

        public string Extension { get; }

        public ServerReportExportFormats EnumValue { get; set; }

        private ServerReportExportFormat(int id, string name, string extension, ServerReportExportFormats enumValue)
            : base(id)
        {
            Name = name;
            Extension = extension;
            EnumValue = enumValue;
        }

        public ServerReportExportFormatDto ConvertToDto()
        {
            return new ServerReportExportFormatDto()
            {
                Id = Id,
                Name = Name,
                Extension = Extension,
            };
        }

        public ServerReportExportFormatDao ConvertToDao()
        {
            return new ServerReportExportFormatDao()
            {
                Id = Id,
                Name = Name,
                Extension = Extension,
            };
        }

        public static IReadOnlyList<ServerReportExportFormat> All => _all;

        /// <summary>
        /// Linear search over _all: FromId(2) returns Pdf, while FromId(9) returns a failure naming
        /// 9.
        /// </summary>
        public static Result<ServerReportExportFormat> FromId(int id)
        {
            var exportFormat = Array.Find(_all, ef => ef.Id == id);
            if (exportFormat != null)
            {
                return Result.Success(exportFormat);
            }

            return Result.Failure<ServerReportExportFormat>($"Формат вывода серверного отчёта с идентификатором {id} не существует");
        }

        /// <summary>
        /// Each case returns the instance directly, relying on the library's implicit conversion
        /// from a value to a successful Result.
        /// </summary>
        public static Result<ServerReportExportFormat> FromEnum(ServerReportExportFormats exportFormat)
        {
            switch (exportFormat)
            {
                case ServerReportExportFormats.Fpx: return Fpx;
                case ServerReportExportFormats.Docx: return Docx;
                case ServerReportExportFormats.Pdf: return Pdf;
                case ServerReportExportFormats.Html: return Html;
                case ServerReportExportFormats.Png: return Png;
                case ServerReportExportFormats.Odt: return Odt;
                case ServerReportExportFormats.Ods: return Ods;
                case ServerReportExportFormats.Xlsx: return Xlsx;
            }

            // Reached for any enum value outside the eight cases, such as an undefined number cast
            // to the enum.
            return Result.Failure<ServerReportExportFormat>($"Формат вывода серверного отчёта {exportFormat} не поддерживается");
        }
    }
}
