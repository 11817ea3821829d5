/*
 * Reads and writes report templates through the injected gateway, turning each gateway record into
 * a ReportTemplate domain object with Map. Every lookup except GetById loads all templates and
 * filters them in memory. Save sends a template to Register when its Id is not positive and to
 * Update otherwise. Both run the same uniqueness rules that CanRegister and CanUpdate expose, and
 * throw InvalidOperationException when those rules fail. Delete likewise refuses while any report
 * still uses the template.
 */
using Welletec.Plm.AppServer.WebApi.Controllers.DisplayOptions.Logic.Common;
using CSharpFunctionalExtensions;

namespace Welletec.Plm.AppServer.WebApi.Controllers.Reports.Logic
{
    public sealed class ReportTemplateRepository
    {
        private readonly IReportGateway _reportGateway;

        public ReportTemplateRepository(IReportGateway reportGateway)
        {
            _reportGateway = reportGateway;
        }

        /// <summary>
        /// Maps every gateway record; when the gateway returns no records, the result is an empty
        /// list.
        /// </summary>
        public IReadOnlyList<ReportTemplate> GetAll()
        {
            return _reportGateway.GetAllReportTemplates().Select(Map).ToList();
        }

        /// <summary>
        /// This is the only lookup that asks the gateway for a single record. A null record becomes
        /// a failed Result whose message names the id, rather than an exception.
        /// </summary>
        public Result<ReportTemplate> GetById(int id)
        {
            var reportTemplateDao = _reportGateway.GetReportTemplateById(id);

            if (reportTemplateDao == null)
            {
                return Result.Failure<ReportTemplate>($"Шаблон отчёта с идентификатором {id} не существует");
            }

            return Result.Success(Map(reportTemplateDao));
        }

        /// <summary>
        /// Scans all templates and takes the first whose Name equals the argument under ordinal,
        /// case-sensitive string equality, so "Sales" and "sales" count as different names. Returns
        /// null when none match.
        /// </summary>
        public ReportTemplate? GetByName(string name)
        {
            var reportTemplateDao = _reportGateway.GetAllReportTemplates().FirstOrDefault(rt => rt.Name == name);

            if (reportTemplateDao == null)
            {
                return null;
            }

            return Map(reportTemplateDao);
        }

        /// <summary>
        /// Same scan as GetByName but on FileName; CanRegister and CanUpdate rely on both for their
        /// uniqueness checks.
        /// </summary>
        public ReportTemplate? GetByFileName(string fileName)
        {
            var reportTemplateDao = _reportGateway.GetAllReportTemplates().FirstOrDefault(rt => rt.FileName == fileName);

            if (reportTemplateDao == null)
            {
                return null;
            }

            return Map(reportTemplateDao);
        }

        /// <summary>
        /// Maps before filtering because IsServerTemplate exists only on the mapped object.
        /// </summary>
        public IReadOnlyList<ReportTemplate> GetAllServerTemplates()
        {
            return _reportGateway.GetAllReportTemplates().Select(Map).Where(x => x.IsServerTemplate).ToList();
        }

        /// <summary>
        /// The id and the server flag must both match, so an existing template without an archive
        /// Guid gives the same failure as a missing id.
        /// </summary>
        public Result<ReportTemplate> GetServerTemplateById(int id)
        {
            var reportTemplate = _reportGateway.GetAllReportTemplates().Select(Map).FirstOrDefault(x => x.IsServerTemplate && x.Id == id);
            if (reportTemplate == null)
            {
                return Result.Failure<ReportTemplate>($"Серверный шаблон с идентификатором {id} не существует");
            }

            return Result.Success(reportTemplate);
        }

        public Result<ReportTemplate> GetServerTemplateByArchiveGuid(Guid archiveGuid)
        {
            // The && short-circuits, so ArchiveGuid!.Value is read only when IsServerTemplate is
            // true, and Map sets that only when ArchiveGuid has a value.
            var reportTemplate = _reportGateway.GetAllReportTemplates().Select(Map).FirstOrDefault(x => x.IsServerTemplate && x.ArchiveGuid!.Value == archiveGuid);
            if (reportTemplate == null)
            {
                return Result.Failure<ReportTemplate>($"Серверный шаблон с уникальным глобальным идентификатором архива {archiveGuid} не существует");
            }

            return Result.Success(reportTemplate);
        }

        /// <summary>
        /// The Id decides the path: 0 or a negative value means a new template, and any positive
        /// value means an existing one. For example, an object that came from Map keeps its stored
        /// positive id and is updated.
        /// </summary>
        public void Save(ReportTemplate reportTemplate)
        {
            ArgumentNullException.ThrowIfNull(reportTemplate);
            if (reportTemplate.Id > 0)
            {
                Update(reportTemplate);
            }
            else
            {
                Register(reportTemplate);
            }
        }

        /// <summary>
        /// Name is checked before file name, so when both clash only the name message is returned.
        /// No id is excluded, so a template already stored clashes with itself here.
        /// </summary>
        public Result CanRegister(string name, string fileName)
        {
            var reportTemplateWithSameName = GetByName(name);
            if (reportTemplateWithSameName != null)
            {
                return Result.Failure($"Шаблон отчёта с названием \"{name}\" уже существует");
            }

            var reportTemplateWithSameFileName = GetByFileName(fileName);
            if (reportTemplateWithSameFileName != null)
            {
                return Result.Failure($"Шаблон отчёта с именем файла \"{fileName}\" уже существует");
            }

            return Result.Success();
        }

        private void Register(ReportTemplate reportTemplate)
        {
            // Re-runs the public check so that Save enforces uniqueness even when the caller
            // skipped CanRegister.
            var result = CanRegister(reportTemplate.Name, reportTemplate.FileName);

            if (result.IsFailure)
            {
                throw new InvalidOperationException(result.Error);
            }

            var newId = _reportGateway.RegisterReportTemplate(
                reportTemplate.Name,
                reportTemplate.Description,
                reportTemplate.FileName,
                reportTemplate.FilePath,
                reportTemplate.Type,
                reportTemplate.ArchiveGuid);

            // Writes the gateway's new id back into the caller's object, so a second Save on that
            // object takes the Update path.
            EntityReflectionHelper.SetIntId(reportTemplate, newId);
        }

        /// <summary>
        /// Unlike CanRegister, a match with the template's own Id is allowed, so saving a template
        /// with an unchanged name and file name succeeds.
        /// </summary>
        public Result CanUpdate(ReportTemplate reportTemplate)
        {
            var reportTemplateWithSameName = GetByName(reportTemplate.Name);
            if (reportTemplateWithSameName != null && reportTemplateWithSameName.Id != reportTemplate.Id)
            {
                return Result.Failure($"Шаблон отчёта с названием \"{reportTemplate.Name}\" уже существует");
            }

            var reportTemplateWithSameFileName = GetByFileName(reportTemplate.FileName);
            if (reportTemplateWithSameFileName != null && reportTemplateWithSameFileName.Id != reportTemplate.Id)
            {
                return Result.Failure($"Шаблон отчёта с именем файла \"{reportTemplate.FileName}\" уже существует");
            }

            return Result.Success();
        }

        private void Update(ReportTemplate reportTemplate)
        {
            // Existence is checked before uniqueness, so an unknown positive id reports that the
            // template does not exist.
            var getResult = GetById(reportTemplate.Id);
            if (getResult.IsFailure)
            {
                throw new InvalidOperationException(getResult.Error);
            }

            var canUpdateResult = CanUpdate(reportTemplate);
            if (canUpdateResult.IsFailure)
            {
                throw new InvalidOperationException(canUpdateResult.Error);
            }

            _reportGateway.UpdateReportTemplateData(
                reportTemplate.Id,
                reportTemplate.Name,
                reportTemplate.Description,
                reportTemplate.FileName,
                reportTemplate.FilePath,
                reportTemplate.Type,
                reportTemplate.ArchiveGuid);
        }

        /// <summary>
        /// Any report id returned by the gateway blocks deletion, and the message lists them, for
        /// example "3, 7" for two using reports.
        /// </summary>
        public Result CanDelete(ReportTemplate reportTemplate)
        {
            var idsOfUsingReports = _reportGateway.GetReportIdsUsingTemplate(reportTemplate.Id);
            if (idsOfUsingReports.Count > 0)
            {
                return Result.Failure($"Шаблон отчёта с идентификатором {reportTemplate.Id} удалить нельзя, " +
                    $"так как его используют отчёты с идентификаторами {string.Join(", ", idsOfUsingReports)}");
            }

            return Result.Success();
        }

        public void Delete(ReportTemplate reportTemplate)
        {
            ArgumentNullException.ThrowIfNull(reportTemplate);
            
            // Both checks throw InvalidOperationException carrying the Result's message; the
            // gateway delete runs only after both have passed.
            var canDeleteResult = CanDelete(reportTemplate);
            if (canDeleteResult.IsFailure)
            {
                throw new InvalidOperationException(canDeleteResult.Error);
            }

            var getResult = GetById(reportTemplate.Id);
            if (getResult.IsFailure)
            {
                throw new InvalidOperationException(getResult.Error);
            }

            _reportGateway.DeleteReportTemplate(reportTemplate.Id);
        }

        private ReportTemplate Map(ReportTemplateDao dao)
        {
            // The entity is created and filled through the reflection helper, matching each field
            // by the property names given with nameof below.
            var record = EntityReflectionHelper.CreateIntEntity<ReportTemplate>();
            // A template counts as a server template only when it has a non-empty archive Guid:
            // null gives false, Guid.Empty gives false and any other Guid gives true.
            var isServerTemplate = dao.ArchiveGuid.HasValue && dao.ArchiveGuid.Value != Guid.Empty;

            EntityReflectionHelper.SetIntId(record, dao.Id);
            EntityReflectionHelper.SetValueToFieldByPropertyIntEntity(record, nameof(ReportTemplate.Name), dao.Name);
            EntityReflectionHelper.SetValueToFieldByPropertyIntEntity(record, nameof(ReportTemplate.Description), dao.Description);
            EntityReflectionHelper.SetValueToFieldByPropertyIntEntity(record, nameof(ReportTemplate.FileName), dao.FileName);
            EntityReflectionHelper.SetValueToFieldByPropertyIntEntity(record, nameof(ReportTemplate.FilePath), dao.FilePath);
            EntityReflectionHelper.SetValueToFieldByPropertyIntEntity(record, nameof(ReportTemplate.Type), dao.Type);
            EntityReflectionHelper.SetValueToFieldByPropertyIntEntity(record, nameof(ReportTemplate.ArchiveGuid), dao.ArchiveGuid);
            EntityReflectionHelper.SetValueToFieldByPropertyIntEntity(record, nameof(ReportTemplate.IsServerTemplate), isServerTemplate);

            return record;
        }
    }
}
