/*
 * Adapts the report gateway interface onto two report contracts. One contract handles listing
 * items, favourites, parameter lists and template usage. The other handles template reads and
 * every create, update, delete and reorder. Each method is a single forwarding call with light
 * conversion on the way: optional Guids become hyphenated "D" strings or stay null, missing or
 * non-positive folder ids become 0, enums become ints, and result sets are read into DAO lists.
 * The class keeps no state beyond the two contracts fixed at construction and enforces no call
 * order.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Welletec.Plm.AppServer.Contracts;
using Welletec.Plm.AppServer.Contracts.ConfigServer;
using Welletec.Plm.AppServer.WebApi.BackgroundServices;
using Welletec.Plm.AppServer.WebApi.Enums;
using Welletec.Plm.AppServer.WebApi.Extensions;
using ConfigReportContract = Welletec.Plm.AppServer.Contracts.ConfigServer.IReportContract;
using ReportContract = Welletec.Plm.AppServer.Contracts.IReportContract;

namespace Welletec.Plm.AppServer.WebApi.Controllers.Reports.Logic
{
    /// <summary>
    /// Реализация <see cref="IReportGateway"/>, которая использует контракты Welletec.Plm.
    /// </summary>
    public sealed class ContractReportGateway : IReportGateway
    {
        /// <summary>
        /// Used only for reads of report items, favourite marking, parameter listing and
        /// template-usage lookup.
        /// </summary>
        private readonly ReportContract _reportSystem;
        /// <summary>
        /// Used for template reads and for every create, update, delete and reorder of templates,
        /// folders, reports and parameters.
        /// </summary>
        private readonly ConfigReportContract _configReportSystem;

        /// <summary>
        /// Конструктор <see cref="ContractReportGateway"/>.
        /// </summary>
        /// <param name="reportSystem">Система отчётов</param>
        /// <param name="configReportSystem">Система отчётов для конфигурирования</param>
        /// <exception cref="ArgumentNullException">Если <paramref name="reportSystem"/> или <paramref name="configReportSystem"/> не указаны</exception>
        public ContractReportGateway(ReportContract reportSystem, ConfigReportContract configReportSystem)
        {
            // Failing fast here lets every method below dereference both contracts without null
            // checks.
            _reportSystem = reportSystem ?? throw new ArgumentNullException(nameof(reportSystem));
            _configReportSystem = configReportSystem ?? throw new ArgumentNullException(nameof(configReportSystem));
        }

        /// <inheritdoc/>
        public IReadOnlyList<ReportTemplateDao> GetAllReportTemplates()
        {
            // Passes -1 where GetReportTemplateById passes a real id. ToList buffers the whole
            // result so the returned IReadOnlyList does not stay tied to the contract's reader.
            return _configReportSystem.GetReportTemplatesInfo(-1).ReadToEnumerable<ReportTemplateDao>().ToList();
        }

        /// <inheritdoc/>
        public ReportTemplateDao? GetReportTemplateById(int id)
        {
            // Takes only the first mapped row. If the contract returns no rows, FirstOrDefault
            // yields null rather than throwing.
            return _configReportSystem.GetReportTemplatesInfo(id).ReadToEnumerable<ReportTemplateDao>().FirstOrDefault();
        }

        /// <inheritdoc/>
        public int RegisterReportTemplate(string name, string? description, string? fileName, string? filePath, string? type, Guid? archiveGuid)
        {
            // The contract takes the arguments in a different order from this method (type moves
            // to second, description to last), so the call must be kept positional in exactly this
            // order. A null archiveGuid stays null; otherwise it is sent as a 36-character
            // hyphenated string.
            return _configReportSystem.CreateReportTemplate(name, type, fileName, filePath, archiveGuid?.ToString("D"), description);
        }

        /// <inheritdoc/>
        public void UpdateReportTemplateData(int id, string name, string? description, string? fileName, string? filePath, string? type, Guid? archiveGuid)
        {
            // Same argument reordering and Guid formatting as RegisterReportTemplate, with the
            // template id placed first.
            _configReportSystem.UpdateReportTemplate(id, name, type, fileName, filePath, archiveGuid?.ToString("D"), description);
        }

        /// <inheritdoc/>
        public void DeleteReportTemplate(int id)
        {
            _configReportSystem.DeleteReportTemplate(id);
        }

        /// <inheritdoc/>
        public IReadOnlyList<ReportItemDao> GetAllReportItems()
        {
            // Shares GetReportsAndFolders with GetReportItemsByParentId; this method passes -1
            // instead of a parent id.
            return _reportSystem.GetReportsAndFolders(-1).ReadToEnumerable<ReportItemDao>().ToList();
        }

        /// <inheritdoc/>
        public IReadOnlyList<ReportItemDao> GetReportItemsByParentId(int parentId)
        {
            // The parent id is forwarded unchanged, unlike CreateFolder and RegisterReport, which
            // clamp non-positive folder ids to 0.
            return _reportSystem.GetReportsAndFolders(parentId).ReadToEnumerable<ReportItemDao>().ToList();
        }

        /// <inheritdoc/>
        public int CreateFolder(string name, int? parentId)
        {
            // The parent id is clamped before sending: null gives 0, -5 gives 0, and 7 stays 7.
            // The contract's result is cast to int to fit the interface's return type.
            return (int)_configReportSystem.NewFolder(name, parentId.HasValue && parentId.Value > 0 ? parentId.Value : 0);
        }

        /// <inheritdoc/>
        public void UpdateFolderData(int id, string newName)
        {
            _configReportSystem.RenameFolder(id, newName);
        }

        /// <inheritdoc/>
        public void DeleteFolder(int id)
        {
            _configReportSystem.DeleteFolder(id);
        }

        /// <inheritdoc/>
        public int RegisterReport(
            int? folderId,
            string name,
            string? description,
            ReportItemTypes type,
            ObjectUsageTypes usageType,
            string? procedureName,
            string? templateName,
            string? templateDescription,
            string? templateFileName,
            string? templateFilePath,
            string? templateType,
            Guid? archiveGuid,
            Guid? scriptGuid)
        {
            // The same UpdateReportEx2 call serves both registration and update. Here the id is -1
            // and the result is returned, while UpdateReportData passes the existing id and
            // discards it. ConvertToReportType runs while the arguments are built, so a non-report
            // type throws before the contract is reached. A null procedure name is sent as an
            // empty string; the template strings pass through as given, null included.
            return _configReportSystem.UpdateReportEx2(
                id: -1,
                folderId: folderId.HasValue && folderId.Value > 0 ? folderId.Value : 0,
                name: name,
                description: description,
                objectType: (int)usageType,
                reportType: ConvertToReportType(type),
                reportProcName: procedureName ?? string.Empty,
                templName: templateName,
                templFile: templateFileName,
                templPath: templateFilePath,
                templType: templateType,
                templDescription: templateDescription,
                scriptGuid: scriptGuid?.ToString("D"),
                archiveGuid: archiveGuid?.ToString("D"));
        }

        /// <inheritdoc/>
        public void UpdateReportData(
            int id,
            int? folderId,
            string name,
            string? description,
            ReportItemTypes type,
            ObjectUsageTypes usageType,
            string? procedureName,
            string? templateName,
            string? templateDescription,
            string? templateFileName,
            string? templateFilePath,
            string? templateType,
            Guid? archiveGuid,
            Guid? scriptGuid)
        {
            // Mirrors RegisterReport argument for argument except for the real id, so any change
            // to one mapping has to be made in both.
            _configReportSystem.UpdateReportEx2(
                id: id,
                folderId: folderId.HasValue && folderId.Value > 0 ? folderId.Value : 0,
                name: name,
                description: description,
                objectType: (int)usageType,
                reportType: ConvertToReportType(type),
                reportProcName: procedureName ?? string.Empty,
                templName: templateName,
                templFile: templateFileName,
                templPath: templateFilePath,
                templType: templateType,
                templDescription: templateDescription,
                scriptGuid: scriptGuid?.ToString("D"),
                archiveGuid: archiveGuid?.ToString("D"));
        }

        /// <summary>
        /// Maps the report kinds to the contract's numeric report type. Both RegisterReport and
        /// UpdateReportData depend on it.
        /// </summary>
        private static int ConvertToReportType(ReportItemTypes reportItemType)
        {
            // SqlReport gives 0, FastReport gives 1 and ServerReport gives 2. Any other value,
            // such as a folder type, throws InvalidOperationException, because only those three
            // are reports.
            return reportItemType switch
            {
                ReportItemTypes.SqlReport => 0,
                ReportItemTypes.FastReport => 1,
                ReportItemTypes.ServerReport => 2,
                _ => throw new InvalidOperationException($"Тип элемента отчёта {reportItemType} не является отчётом")
            };
        }

        /// <inheritdoc/>
        public void DeleteReport(int id)
        {
            _configReportSystem.DeleteReport(id);
        }

        /// <inheritdoc/>
        public void MarkReportAsFavorite(int id)
        {
            // Favourite marking goes through the listing contract, not the configuration one.
            _reportSystem.NewFavReport(id);
        }

        /// <inheritdoc/>
        public void RemoveReportFromFavorites(int id)
        {
            _reportSystem.DelFavReport(id);
        }

        /// <inheritdoc/>
        public IReadOnlyList<ReportParameterDao> GetReportParameters(int id)
        {
            // The result is read into ReportParameterDao rows and buffered with ToList, as the
            // other list reads are.
            return _reportSystem.GetParameterList(id).ReadToEnumerable<ReportParameterDao>().ToList();
        }

        /// <inheritdoc/>
        public int AddParameterToReport(
            int reportId,
            string name,
            string description,
            ReportParameterTypes type,
            ReportParameterControlInputTypes controlInputType,
            string defaultValue,
            string minValue,
            string maxValue,
            string possibleValues)
        {
            // The contract expects controlInputType after maxValue rather than next to type, so
            // the positional order matters. Both enums are sent as their underlying int values.
            return (int)_configReportSystem.CreateParameter(reportId, name, description, (int)type, defaultValue, minValue, maxValue, (int)controlInputType, possibleValues);
        }

        /// <inheritdoc/>
        public void UpdateReportParameterData(
            int reportId,
            int id,
            string name,
            string description,
            ReportParameterTypes type,
            ReportParameterControlInputTypes controlInputType,
            string defaultValue,
            string minValue,
            string maxValue,
            string possibleValues)
        {
            // Same positional layout as CreateParameter, with the parameter id inserted after
            // reportId.
            _configReportSystem.SetParameter(reportId, id, name, description, (int)type, defaultValue, minValue, maxValue, (int)controlInputType, possibleValues);
        }

        /// <inheritdoc/>
        public void DeleteParameterFromReport(int reportId, int id)
        {
            _configReportSystem.DeleteParameter(reportId, id);
        }

        /// <inheritdoc/>
        public void ChangeReportParameterPosition(int reportId, int id, int newPosition)
        {
            // Both the report id and the parameter id are needed to identify the parameter being
            // moved to newPosition.
            _configReportSystem.SetParameterRange(reportId, id, newPosition);
        }

        /// <inheritdoc/>
        public IReadOnlyList<int> GetReportIdsUsingTemplate(int reportTemplateId)
        {
            // The second argument 1 matches the row type read back, GetTemplateMode1OutputDto.
            // Only ReportId is kept from each row, and duplicates are not removed.
            return _reportSystem
                .GetInfoAboutTemplate(reportTemplateId, 1)
                .ReadToEnumerable<DTO.Report.GetTemplateMode1OutputDto>()
                .Select(r => r.ReportId)
                .ToList();
        }
    }
}
