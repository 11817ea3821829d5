/*
 * Reads every report item from the gateway on each call and filters in memory, so each lookup by
 * id or script guid queries the gateway again. The register and update checks compare against that
 * same full list and treat a missing folder as folder 0. Save chooses between update and register
 * by Id, then writes the newly assigned id back into the entity, so the same object can be saved
 * again as an update.
 */
using Welletec.Plm.AppServer.WebApi.Controllers.DisplayOptions.Logic.Common;
using Welletec.Plm.AppServer.WebApi.Entities;
using Welletec.Plm.AppServer.WebApi.Enums;
using CSharpFunctionalExtensions;

namespace Welletec.Plm.AppServer.WebApi.Controllers.Reports.Logic
{
    using Report = Welletec.Plm.AppServer.WebApi.Entities.Report;

    /// <summary>
    /// Repository of server reports: maps the gateway's report items to Report entities (wrapped in
    /// ReportProxy) and keeps report names unique within a folder on register and update.
    /// </summary>
    public sealed class ReportRepository
    {
        private readonly IReportGateway _reportGateway;

        public ReportRepository(IReportGateway reportGateway)
        {
            _reportGateway = reportGateway ?? throw new ArgumentNullException(nameof(reportGateway));
        }

        public IReadOnlyList<Report> GetAllServerReports()
        {
            // Folders and all item types other than ServerReport are dropped before mapping, so
            // every returned entity is a ReportProxy of a server report.
            return _reportGateway.GetAllReportItems()
                .Where(ri => ri.Type == (int)ReportItemTypes.ServerReport)
                .Select(Map)
                .ToList();
        }

        public Result<Report> GetServerReportById(int id)
        {
            // Reads the full list on each call; the id of a folder or of a non-server report also
            // yields the failure.
            var report = GetAllServerReports().FirstOrDefault(r => r.Id == id);
            if (report == null)
            {
                return Result.Failure<Report>($"Серверный отчёт с идентификатором {id} не существует");
            }

            return Result.Success(report);
        }

        public IReadOnlyList<Report> GetServerReportsByScriptGuid(Guid scriptGuid)
        {
            return GetAllServerReports().Where(r => r.ScriptGuid == scriptGuid).ToList();
        }

        /// <summary>
        /// The folder, when given, must exist, and no report in it may already have this name.
        /// </summary>
        public Result CanRegisterReport(string name, int? folderId)
        {
            var items = _reportGateway.GetAllReportItems();
            // A null folder becomes 0, and the clash check then compares item ParentId with 0.
            // Only keys above 0 are checked for existence, so 0 or a negative id passes the first
            // check.
            var folderKey = folderId ?? 0;

            if (folderKey > 0 && !items.Any(ri => ri.Type == (int)ReportItemTypes.Folder && ri.Id == folderKey))
            {
                return Result.Failure($"Папка отчётов с идентификатором {folderKey} не существует");
            }

            // Folders are excluded, so a folder with the same name is no clash. The given name is
            // trimmed but stored names are not, and == compares case-sensitively: " Sales "
            // clashes with "Sales", while "sales" does not.
            if (items.Any(ri => ri.Type != (int)ReportItemTypes.Folder && ri.ParentId == folderKey && ri.Name == name?.Trim()))
            {
                return Result.Failure($"Отчёт с названием \"{name}\" уже существует в этой папке");
            }

            return Result.Success();
        }

        /// <summary>
        /// Same rules as CanRegisterReport; the report itself does not count as a clash.
        /// </summary>
        public Result CanUpdate(Report report)
        {
            ArgumentNullException.ThrowIfNull(report);

            var items = _reportGateway.GetAllReportItems();
            var folderKey = report.ParentId ?? 0;

            if (folderKey > 0 && !items.Any(ri => ri.Type == (int)ReportItemTypes.Folder && ri.Id == folderKey))
            {
                return Result.Failure($"Папка отчётов с идентификатором {folderKey} не существует");
            }

            // Same test as in CanRegisterReport, except that the report's own Id is skipped and
            // report.Name is compared without trimming.
            if (items.Any(ri => ri.Type != (int)ReportItemTypes.Folder && ri.Id != report.Id && ri.ParentId == folderKey && ri.Name == report.Name))
            {
                return Result.Failure($"Отчёт с названием \"{report.Name}\" уже существует в этой папке");
            }

            return Result.Success();
        }

        /// <summary>
        /// An Id above zero updates the stored report, otherwise the report is registered and its
        /// new id written back.
        /// </summary>
        public void Save(Report report)
        {
            ArgumentNullException.ThrowIfNull(report);

            // A new entity has Id 0 or less; once RegisterReport returns, the id written back
            // makes a repeated Save take this branch.
            if (report.Id > 0)
            {
                _reportGateway.UpdateReportData(report.Id, report.ParentId, report.Name, report.Description, report.Type, report.UsageType,
                    report.ProcedureName, report.TemplateName, report.TemplateDescription, report.TemplateFileName, report.TemplateFilePath,
                    report.TemplateType, report.ArchiveGuid, report.ScriptGuid);
                return;
            }

            var newId = _reportGateway.RegisterReport(report.ParentId, report.Name, report.Description, report.Type, report.UsageType,
                report.ProcedureName, report.TemplateName, report.TemplateDescription, report.TemplateFileName, report.TemplateFilePath,
                report.TemplateType, report.ArchiveGuid, report.ScriptGuid);
            EntityReflectionHelper.SetIntId(report, newId);
        }

        public void Delete(Report report)
        {
            ArgumentNullException.ThrowIfNull(report);

            // Passes Id as it is; an entity that was never saved goes out with its default Id.
            _reportGateway.DeleteReport(report.Id);
        }

        private Report Map(ReportItemDao dao)
        {
            // Name, ParentId, UsageType and IsFavorite are assigned through setters; the other
            // values are written through the reflection helper by property name.
            var entity = EntityReflectionHelper.CreateIntEntity<Report>();

            EntityReflectionHelper.SetIntId(entity, dao.Id);
            entity.Name = dao.Name;
            entity.ParentId = dao.ParentId;
            entity.UsageType = (ObjectUsageTypes)dao.UsageType;
            // Any positive IsFavorite value counts as favourite; 0 and negatives do not.
            entity.IsFavorite = dao.IsFavorite > 0;
            EntityReflectionHelper.SetValueToFieldByPropertyIntEntity(entity, nameof(Report.Type), (ReportItemTypes)dao.Type);
            EntityReflectionHelper.SetValueToFieldByPropertyIntEntity(entity, nameof(Report.Description), dao.Description);
            EntityReflectionHelper.SetValueToFieldByPropertyIntEntity(entity, nameof(Report.ProcedureName), dao.ProcedureName);
            EntityReflectionHelper.SetValueToFieldByPropertyIntEntity(entity, nameof(Report.TemplateName), dao.TemplateName);
            EntityReflectionHelper.SetValueToFieldByPropertyIntEntity(entity, nameof(Report.TemplateDescription), dao.TemplateDescription);
            // The row's _FILE_NAME column is both the template's file name and its path.
            EntityReflectionHelper.SetValueToFieldByPropertyIntEntity(entity, nameof(Report.TemplateFileName), dao.TemplatePath);
            EntityReflectionHelper.SetValueToFieldByPropertyIntEntity(entity, nameof(Report.TemplateFilePath), dao.TemplatePath);
            EntityReflectionHelper.SetValueToFieldByPropertyIntEntity(entity, nameof(Report.TemplateType), dao.TemplateType);
            EntityReflectionHelper.SetValueToFieldByPropertyIntEntity(entity, nameof(Report.ArchiveGuid), dao.ArchiveGuid);
            EntityReflectionHelper.SetValueToFieldByPropertyIntEntity(entity, nameof(Report.ScriptGuid), dao.ScriptGuid);

            return new ReportProxy(entity, _reportGateway);
        }
    }
}
