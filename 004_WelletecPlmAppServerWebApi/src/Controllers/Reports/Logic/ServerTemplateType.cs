/*
 * Defines a closed set of server template types, each pairing file extensions with the export
 * formats it can produce and a default among them. The private constructor rejects a default that
 * is missing from the list, so a misconfigured static field throws during type initialization.
 * FromExtension resolves a type from a file extension, and GetExportFormat then picks the output,
 * falling back to the default when none is requested. ConvertToDto gives one nested object, while
 * ConvertToDaos flattens a type into one row per export format.
 */
using Welletec.Plm.AppServer.WebApi.Controllers.DisplayOptions.Logic.Common;
using Welletec.Plm.AppServer.WebApi.DTO.GlobalReportService;
using Welletec.Plm.AppServer.WebApi.Enums;
using CSharpFunctionalExtensions;

namespace Welletec.Plm.AppServer.WebApi.Controllers.Reports.Logic
{
    public sealed class ServerTemplateType : Entity<int>
    {
        /// <summary>
        /// FastReport accepts two extensions and can produce all eight export formats, with Fpx as
        /// its default.
        /// </summary>
        public static readonly ServerTemplateType FastReport = new(1, "Файл отчёта FastReport", [".frx", ".fr3"],
            ServerReportExportFormat.Fpx, [ServerReportExportFormat.Fpx, ServerReportExportFormat.Pdf, ServerReportExportFormat.Html,
                ServerReportExportFormat.Png, ServerReportExportFormat.Docx, ServerReportExportFormat.Odt,
                ServerReportExportFormat.Xlsx, ServerReportExportFormat.Ods]);

        public static readonly ServerTemplateType Word = new(2, "Документ Microsoft Word", [".docx"],
            ServerReportExportFormat.Docx, [ServerReportExportFormat.Pdf, ServerReportExportFormat.Html, ServerReportExportFormat.Docx]);

        public static readonly ServerTemplateType Odt = new(3, "Документ LibreOffice Writer", [".odt"],
            ServerReportExportFormat.Odt, [ServerReportExportFormat.Pdf, ServerReportExportFormat.Html, ServerReportExportFormat.Odt]);

        public static readonly ServerTemplateType Excel = new(4, "Документ Microsoft Excel", [".xlsx"],
            ServerReportExportFormat.Xlsx, [ServerReportExportFormat.Pdf, ServerReportExportFormat.Html, ServerReportExportFormat.Xlsx]);

        public static readonly ServerTemplateType Ods = new(5, "Документ LibreOffice Calc", [".ods"],
            ServerReportExportFormat.Ods, [ServerReportExportFormat.Pdf, ServerReportExportFormat.Html, ServerReportExportFormat.Ods]);

        /// <summary>
        /// _all lists only FastReport, so All and FromExtension consider just that type; for
        /// example, FromExtension(".docx") fails.
        /// </summary>
        private static readonly ServerTemplateType[] _all = [FastReport];

        public string Name { get; }

        public IReadOnlyList<string> Extensions { get; }

        public ServerReportExportFormat DefaultExportFormat { get; }

        public IReadOnlyList<ServerReportExportFormat> ExportFormats { get; }

        private ServerTemplateType(int id, string name, List<string> extensions, ServerReportExportFormat defaultExportFormat,
            List<ServerReportExportFormat> exportFormats)
            : base(id)
        {
            // Contains compares formats through Entity equality on Id. A default that is not in
            // the list makes the static field's initialization throw, surfacing as a
            // TypeInitializationException on first use of the type.
            if (!exportFormats.Contains(defaultExportFormat))
            {
                throw new InvalidOperationException($"Формат вывода отчёта по умолчанию \"{defaultExportFormat}\" отсутствует среди возможных форматов вывода");
            }

            Name = name;
            Extensions = extensions;
            DefaultExportFormat = defaultExportFormat;
            ExportFormats = exportFormats;
        }

        /// <summary>
        /// A null request returns DefaultExportFormat. For example, Word with Xlsx requested passes
        /// FromEnum but is not in Word's list, so it fails with a message naming Word.
        /// </summary>
        public Result<ServerReportExportFormat> GetExportFormat(ServerReportExportFormats? exportFormatEnum)
        {
            if (!exportFormatEnum.HasValue)
            {
                return Result.Success(DefaultExportFormat);
            }

            var exportFormat = ServerReportExportFormat.FromEnum(exportFormatEnum.Value);
            if (exportFormat.IsFailure)
            {
                // Passes on FromEnum's own failure message unchanged.
                return exportFormat;
            }

            var resultExportFormat = exportFormat.Value;
            if (ExportFormats.Contains(resultExportFormat))
            {
                return Result.Success(resultExportFormat);
            }

            return Result.Failure<ServerReportExportFormat>($"Формат вывода серверного отчёта {exportFormatEnum.Value} не поддерживается для типа серверного шаблона \"{Name}\"");
        }

        public ServerTemplateTypeDto ConvertToDto()
        {
            return new ServerTemplateTypeDto()
            {
                Id = Id,
                Name = Name,
                Extensions = Extensions.ToList(),
                DefaultExportFormat = DefaultExportFormat.ConvertToDto(),
                ExportFormats = ExportFormats.Select(ef => ef.ConvertToDto()).ToList()
            };
        }

        /// <summary>
        /// Produces one row per export format, repeating the type's id and name on each. FastReport
        /// yields eight rows with Extensions ".frx,.fr3", and IsDefaultExportFormat is true only on
        /// the Fpx row.
        /// </summary>
        public IReadOnlyList<ServerTemplateTypeDao> ConvertToDaos()
        {
            var result = new List<ServerTemplateTypeDao>();

            foreach (var exportFormat in ExportFormats)
            {
                result.Add(new ServerTemplateTypeDao()
                {
                    Id = Id,
                    Name = Name,
                    Extensions = string.Join(',', Extensions),
                    IsDefaultExportFormat = exportFormat == DefaultExportFormat,
                    ExportFormatId = exportFormat.Id,
                    ExportFormatName = exportFormat.Name,
                    ExportFormatExtension = exportFormat.Extension,
                });
            }

            return result;
        }

        public static IReadOnlyList<ServerTemplateType> All => _all;

        /// <summary>
        /// List Contains is an exact, case-sensitive match that includes the leading dot, so ".frx"
        /// matches but ".FRX" or "frx" fails.
        /// </summary>
        public static Result<ServerTemplateType> FromExtension(string extension)
        {
            foreach (var st in _all)
            {
                if (st.Extensions.Contains(extension))
                {
                    return Result.Success(st);
                }
            }

            return Result.Failure<ServerTemplateType>($"Тип серверного шаблона с расширением \"{extension}\" не поддерживается");
        }
    }
}
