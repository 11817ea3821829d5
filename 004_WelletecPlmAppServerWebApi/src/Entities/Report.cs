using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Welletec.Plm.AppServer.WebApi.Enums;
using Welletec.Plm.AppServer.WebApi.Controllers.Reports.Logic;
using CSharpFunctionalExtensions;

namespace Welletec.Plm.AppServer.WebApi.Entities
{
    /// <summary>
    /// Модель описывает сущность отчёта в системе.
    /// </summary>
    public class Report : ReportItem
    {
        /// <summary>
        /// Template fields are set only through SetTemplate, which the SQL and FastReport
        /// constructors call. Server reports leave them null unless SetTemplate is called later.
        /// </summary>
        private string? _templateName;
        private string? _templateDescription;
        private string? _templateFilePath;
        private string? _templateFileName;
        private string? _templateType;
        /// <summary>
        /// A plain flag with no checks. It is copied into ConvertToItemDto.
        /// </summary>
        private bool _isFavorite;
        /// <summary>
        /// Set only through SetProcedureName, which allows it for SQL reports alone.
        /// </summary>
        private string? _procedureName;
        /// <summary>
        /// Both Guids are set only through setters limited to server reports. A report made by
        /// CreateServerReport always has both.
        /// </summary>
        private Guid? _archiveGuid;
        private Guid? _scriptGuid;

        /// <summary>
        /// Название шаблона отчёта.
        /// </summary>
        public virtual string? TemplateName => _templateName;

        /// <summary>
        /// Описание шаблона отчёта.
        /// </summary>
        public virtual string? TemplateDescription => _templateDescription;

        /// <summary>
        /// Путь к файлу шаблона отчёта.
        /// </summary>
        public virtual string? TemplateFilePath => _templateFilePath;

        /// <summary>
        /// Имя файла шаблона отчёта.
        /// </summary>
        public virtual string? TemplateFileName => _templateFileName;

        /// <summary>
        /// Тип шаблона отчёта.
        /// </summary>
        public virtual string? TemplateType => _templateType;

        /// <summary>
        /// Проверяет, можно ли установить шаблон отчёта.
        /// </summary>
        /// <param name="templateName">Название шаблона отчёта</param>
        /// <param name="templateFileName">Имя файла шаблона отчёта</param>
        /// <returns>Результат проверки</returns>
        public virtual Result CanSetTemplate(string? templateName, string? templateFileName)
        {
            // Uses the stored type, so a server report accepts a template file name without an
            // extension.
            return CanSetTemplate(_type, templateName, templateFileName);
        }

        private static Result CanSetTemplate(ReportItemTypes type, string? templateName, string? templateFileName)
        {
            // Checks run in the order name, file name, extension, and the first failure is
            // returned. Whitespace-only values count as missing.
            if (string.IsNullOrWhiteSpace(templateName))
            {
                return Result.Failure<Report>("Название шаблона отчёта является обязательным");
            }

            if (string.IsNullOrWhiteSpace(templateFileName))
            {
                return Result.Failure<Report>("Имя файла шаблона отчёта является обязательным");
            }

            // Path.GetExtension gives ".frx" for "report.frx" and no extension for "report" or
            // "report.".
            var templateFileExtension = Path.GetExtension(templateFileName);
            // Server reports skip the extension rule.
            if (type != ReportItemTypes.ServerReport && string.IsNullOrEmpty(templateFileExtension))
            {
                return Result.Failure<Report>("Имя файла шаблона отчёта должно иметь расширение");
            }

            return Result.Success();
        }

        /// <summary>
        /// Устанавливает шаблон отчёта.
        /// </summary>
        /// <param name="templateFileName">Имя файла шаблона отчёта</param>
        /// <param name="templateFilePath">Путь к файлу шаблона отчёта</param>
        /// <param name="templateName">Название шаблона отчёта</param>
        /// <param name="templateDescription">Описание шаблона отчёта</param>
        /// <param name="templateType">Тип шаблона отчёта</param>
        public virtual void SetTemplate(string templateFileName, string templateFilePath, string templateName, string? templateDescription, string? templateType)
        {
            // Same checks as the factories, but a failure throws here. The file path is not
            // validated, and the description and type may be null.
            var canSetTemplate = CanSetTemplate(templateName, templateFileName);
            if (canSetTemplate.IsFailure)
            {
                throw new InvalidOperationException(canSetTemplate.Error);
            }

            // Fields change only after the checks pass, so a rejected call leaves the previous
            // template in place.
            _templateFileName = templateFileName;
            _templateFilePath = templateFilePath;
            _templateName = templateName;
            _templateDescription = templateDescription;
            _templateType = templateType;
        }

        /// <summary>
        /// Проверяет, является ли отчёт избранным для текущего пользователя.
        /// </summary>
        public virtual bool IsFavorite
        {
            get => _isFavorite;
            set => _isFavorite = value;
        }

        /// <summary>
        /// Имя хранимой процедуры для SQL отчётов.
        /// </summary>
        public virtual string? ProcedureName => _procedureName;

        /// <summary>
        /// Устанавливает имя хранимой процедуры для SQL отчётов.
        /// </summary>
        /// <param name="procedureName">Название хранимой процедуры</param>
        public virtual void SetProcedureName(string procedureName)
        {
            // The type is checked before the value, so a non-SQL report throws even for a valid
            // name.
            if (_type != ReportItemTypes.SqlReport)
            {
                throw new InvalidOperationException("Название хранимой процедуры можно указывать только для SQL отчётов");
            }

            if (string.IsNullOrWhiteSpace(procedureName))
            {
                throw new InvalidOperationException("Название хранимой процедуры для SQL отчётов является обязательным");
            }

            // Stored as given, without trimming.
            _procedureName = procedureName;
        }

        /// <summary>
        /// Уникальный глобальный идентификатор архива серверного шаблона.
        /// </summary>
        public virtual Guid? ArchiveGuid => _archiveGuid;

        /// <summary>
        /// Устанавливает уникальный глобальный идентификатор архива серверного шаблона.
        /// </summary>
        /// <param name="archiveGuid">Уникальный глобальный идентификатор архива серверного шаблона</param>
        public virtual void SetArchiveGuid(Guid archiveGuid)
        {
            // Only server reports may hold an archive Guid, and the empty Guid is rejected.
            if (_type != ReportItemTypes.ServerReport)
            {
                throw new InvalidOperationException("Уникальный глобальный идентификатор архива серверного шаблона можно указывать только для серверных отчётов");
            }

            if (archiveGuid == Guid.Empty)
            {
                throw new InvalidOperationException("Уникальный глобальный идентификатор архива серверного шаблона для серверных отчётов является обязательным");
            }

            _archiveGuid = archiveGuid;
        }

        /// <summary>
        /// Уникальный глобальный идентификатор архива пользовательского скрипта.
        /// </summary>
        public virtual Guid? ScriptGuid => _scriptGuid;

        /// <summary>
        /// Устанавливает уникальный глобальный идентификатор архива пользовательского скрипта.
        /// </summary>
        /// <param name="scriptGuid">Уникальный глобальный идентификатор архива пользовательского скрипта</param>
        public virtual void SetScriptGuid(Guid scriptGuid)
        {
            // Same rules as SetArchiveGuid, applied to the script Guid.
            if (_type != ReportItemTypes.ServerReport)
            {
                throw new InvalidOperationException("Уникальный глобальный идентификатор архива пользовательского скрипта можно указывать только для серверных отчётов");
            }

            if (scriptGuid == Guid.Empty)
            {
                throw new InvalidOperationException("Уникальный глобальный идентификатор архива пользовательского скрипта для серверных отчётов является обязательным");
            }

            _scriptGuid = scriptGuid;
        }

        /// <summary>
        /// Holds the parameters as loaded. AddParameter and DeleteParameter never change this list.
        /// </summary>
        private readonly List<ReportParameter> _parameters = new List<ReportParameter>();
        /// <summary>
        /// Queued additions and deletions are kept apart from the loaded parameters, and this class
        /// never clears them.
        /// </summary>
        private readonly List<ReportParameter> _parametersForAdding = new List<ReportParameter>();
        private readonly List<ReportParameter> _parametersForDeleting = new List<ReportParameter>();

        /// <summary>
        /// Конструктор.
        /// Используется для ORM.
        /// Не использовать в коде для создания неинициализированных сущностей!
        /// </summary>
        protected Report()
        {
        }

        /// <summary>
        /// The three private constructors differ only by parameter list, and each fixes the report
        /// type. The base constructor runs first, so _type is already set when the setters check
        /// it.
        /// </summary>
        private Report(
            string name,
            int? folderId,
            ObjectUsageTypes usageType,
            string procedureName,
            string templateFileName,
            string templateFilePath,
            string templateName,
            string? templateDescription,
            string? templateType)
            : base(name, folderId, ReportItemTypes.SqlReport, usageType)
        {
            // These setters repeat the factory checks and throw, so an invalid value cannot reach
            // a constructed report even if a factory check were skipped.
            SetProcedureName(procedureName);
            SetTemplate(templateFileName, templateFilePath, templateName, templateDescription, templateType);
        }

        private Report(
            string name,
            int? folderId,
            ObjectUsageTypes usageType,
            string templateFileName,
            string templateFilePath,
            string templateName,
            string? templateDescription,
            string? templateType)
            : base(name, folderId, ReportItemTypes.FastReport, usageType)
        {
            SetTemplate(templateFileName, templateFilePath, templateName, templateDescription, templateType);
        }

        private Report(
            string name,
            int? folderId,
            ObjectUsageTypes usageType,
            Guid archiveGuid,
            Guid scriptGuid)
            : base(name, folderId, ReportItemTypes.ServerReport, usageType)
        {
            // The archive Guid is set before the script Guid. Either one being empty throws.
            SetArchiveGuid(archiveGuid);
            SetScriptGuid(scriptGuid);
        }

        /// <summary>
        /// Создаёт SQL отчёт.
        /// </summary>
        /// <param name="name">Название отчёта</param>
        /// <param name="folderId">Идентификатор родительской папки</param>
        /// <param name="usageType">Тип объекта</param>
        /// <param name="procedureName">Название хранимой процедуры</param>
        /// <param name="templateFileName">Имя файла шаблона отчёта</param>
        /// <param name="templateFilePath">Путь к файлу шаблона отчёта</param>
        /// <param name="templateName">Название шаблона отчёта</param>
        /// <param name="templateDescription">Описание шаблона отчёта</param>
        /// <param name="templateType">Тип шаблона отчёта</param>
        /// <returns><see cref="Report"/>, если аргументы корректны, иначе ошибка</returns>
        public static Result<Report> CreateSqlReport(string name, int? folderId, ObjectUsageTypes usageType, string procedureName, string templateFileName, string templateFilePath, string templateName, string? templateDescription, string? templateType)
        {
            // The name is checked before trimming, so "  Sales  " passes and is stored as "Sales".
            // Procedure and template names are not trimmed.
            var canCreateReport = CanCreateReport(name, folderId, usageType);
            if (canCreateReport.IsFailure)
            {
                return Result.Failure<Report>(canCreateReport.Error);
            }
            name = name.Trim();

            // Repeats the SetProcedureName check, so a blank name gives a failed Result instead of
            // an exception from the constructor.
            if (string.IsNullOrWhiteSpace(procedureName))
            {
                return Result.Failure<Report>("Название хранимой процедуры для SQL отчётов является обязательным");
            }
            // Pre-checks with the fixed type, so SetTemplate in the constructor does not throw for
            // these arguments.
            var canSetTemplate = CanSetTemplate(ReportItemTypes.SqlReport, templateName, templateFileName);
            if (canSetTemplate.IsFailure)
            {
                return Result.Failure<Report>(canSetTemplate.Error);
            }

            var report = new Report(name, folderId, usageType, procedureName, templateFileName, templateFilePath, templateName, templateDescription, templateType);
            return Result.Success(report);
        }

        /// <summary>
        /// Создаёт FastReport отчёт.
        /// </summary>
        /// <param name="name">Название отчёта</param>
        /// <param name="folderId">Идентификатор родительской папки</param>
        /// <param name="usageType">Тип объекта</param>
        /// <param name="templateFileName">Имя файла шаблона отчёта</param>
        /// <param name="templateFilePath">Путь к файлу шаблона отчёта</param>
        /// <param name="templateName">Название шаблона отчёта</param>
        /// <param name="templateDescription">Описание шаблона отчёта</param>
        /// <param name="templateType">Тип шаблона отчёта</param>
        /// <returns><see cref="Report"/>, если аргументы корректны, иначе ошибка</returns>
        public static Result<Report> CreateFastReport(string name, int? folderId, ObjectUsageTypes usageType, string templateFileName, string templateFilePath, string templateName, string? templateDescription, string? templateType)
        {
            var canCreateReport = CanCreateReport(name, folderId, usageType);
            if (canCreateReport.IsFailure)
            {
                return Result.Failure<Report>(canCreateReport.Error);
            }
            name = name.Trim();

            // FastReport templates need a file name extension, checked here before construction.
            var canSetTemplate = CanSetTemplate(ReportItemTypes.FastReport, templateName, templateFileName);
            if (canSetTemplate.IsFailure)
            {
                return Result.Failure<Report>(canSetTemplate.Error);
            }

            var report = new Report(name, folderId, usageType, templateFileName, templateFilePath, templateName, templateDescription, templateType);
            return Result.Success(report);
        }

        /// <summary>
        /// Создаёт серверный отчёт.
        /// </summary>
        /// <param name="name">Название отчёта</param>
        /// <param name="folderId">Идентификатор родительской папки</param>
        /// <param name="usageType">Тип объекта</param>
        /// <param name="archiveGuid">Уникальный глобальный идентификатор архива серверного шаблона</param>
        /// <param name="scriptGuid">Уникальный глобальный идентификатор архива пользовательского скрипта</param>
        /// <returns><see cref="Report"/>, если аргументы корректны, иначе ошибка</returns>
        public static Result<Report> CreateServerReport(string name, int? folderId, ObjectUsageTypes usageType, Guid archiveGuid, Guid scriptGuid)
        {
            var canCreateReport = CanCreateReport(name, folderId, usageType);
            if (canCreateReport.IsFailure)
            {
                return Result.Failure<Report>(canCreateReport.Error);
            }
            name = name.Trim();

            // Both Guids are checked here so the constructor setters do not throw. The archive
            // Guid is checked first.
            if (archiveGuid == Guid.Empty)
            {
                return Result.Failure<Report>("Уникальный глобальный идентификатор архива серверного шаблона не может быть пустым");
            }

            if (scriptGuid == Guid.Empty)
            {
                return Result.Failure<Report>("Уникальный глобальный идентификатор архива пользовательского скрипта не может быть пустым");
            }

            var report = new Report(name, folderId, usageType, archiveGuid, scriptGuid);

            return Result.Success(report);
        }

        /// <summary>
        /// Checks common to all report kinds. The report type itself is not checked, since each
        /// factory fixes it.
        /// </summary>
        private static Result CanCreateReport(string name, int? folderId, ObjectUsageTypes usageType)
        {
            if (string.IsNullOrWhiteSpace(name))
            {
                return Result.Failure("Название отчёта является обязательным");
            }

            // Null and zero are both accepted. Only negative ids fail.
            if (folderId.HasValue && folderId.Value < 0)
            {
                return Result.Failure("Идентификатор родительской папки не может быть отрицательным числом");
            }

            var enumCheckResult = EnumValidator.CheckEnum(usageType);
            if (enumCheckResult.IsFailure)
            {
                return enumCheckResult;
            }

            return Result.Success();
        }

        /// <summary>
        /// Устанавливает описание отчёта.
        /// </summary>
        /// <param name="description">Описание отчёта</param>
        public virtual void SetDescription(string? description)
        {
            // No checks are made. Null clears the description.
            _description = description;
        }

        /// <summary>
        /// Возвращает параметры отчёта.
        /// </summary>
        public virtual IReadOnlyList<ReportParameter> Parameters => _parameters.ToList();

        /// <summary>
        /// Возвращает параметры отчёта, которые нужно добавить.
        /// </summary>
        public virtual IReadOnlyList<ReportParameter> ParametersForAdding => _parametersForAdding.ToList();

        /// <summary>
        /// Добавляет параметр для указанного отчёта.
        /// </summary>
        /// <param name="parameter"><see cref="ReportParameter"/></param>
        public virtual void AddParameter(ReportParameter parameter)
        {
            // Only queued: Parameters and GetParameterById do not see it. Adding the same
            // parameter twice queues it twice.
            _parametersForAdding.Add(parameter);
        }

        /// <summary>
        /// Возвращает параметры отчёта, которые нужно удалить.
        /// </summary>
        public virtual IReadOnlyList<ReportParameter> ParametersForDeleting => _parametersForDeleting.ToList();

        /// <summary>
        /// Удаляет указанный параметр у текущего отчёта.
        /// </summary>
        /// <param name="parameter"><see cref="ReportParameter"/></param>
        public virtual void DeleteParameter(ReportParameter parameter)
        {
            // Only queued: the parameter stays in Parameters. No check is made that it belongs to
            // this report.
            _parametersForDeleting.Add(parameter);
        }

        /// <summary>
        /// Возвращает параметр отчёта по его идентификатору.
        /// </summary>
        /// <param name="id">Идентификатор параметра</param>
        public virtual Result<ReportParameter> GetParameterById(int id)
        {
            // Searches the loaded parameters only, not queued additions.
            var parameter = _parameters.FirstOrDefault(p => p.Id == id);
            if (parameter == null)
            {
                return Result.Failure<ReportParameter>($"Параметр с идентификатором {id} для отчёта с идентификатором {Id} не существует");
            }

            return Result.Success(parameter);
        }

        /// <summary>
        /// Возвращает параметр отчёта по его имени.
        /// </summary>
        /// <param name="name">Название параметра</param>
        public virtual ReportParameter? GetParameterByName(string name)
        {
            // Exact, case-sensitive match. The first of several equal names wins, and null means
            // none matched.
            return _parameters.FirstOrDefault(p => p.Name == name);
        }

        /// <inheritdoc/>
        public override ReportItemDto ConvertToItemDto()
        {
            // TemplatePath is filled from TemplateFilePath.
            return new ReportItemDto
            {
                Id = Id,
                ParentId = ParentId,
                Name = Name,
                Description = Description,
                Type = Type,
                UsageType = UsageType,
                ProcedureName = ProcedureName,
                TemplateName = TemplateName,
                TemplateDescription = TemplateDescription,
                TemplatePath = TemplateFilePath,
                TemplateType = TemplateType,
                IsFavorite = IsFavorite,
                ArchiveGuid = ArchiveGuid,
                ScriptGuid = ScriptGuid,
            };
        }

        /// <summary>
        /// Преобразует сущность в объект передачи данных для серверного отчёта.
        /// </summary>
        /// <returns><see cref="ServerReportDto"/></returns>
        /// <exception cref="InvalidOperationException">Если сущность не является серверным отчётом</exception>
        public virtual ServerReportDto ConvertToServerReportDto()
        {
            // Checked first, so the Guids are not read for other report types.
            if (_type != ReportItemTypes.ServerReport)
            {
                throw new InvalidOperationException("Метод ConvertToServerReportDto можно использовать только для серверных отчётов");
            }

            // Reading .Value throws InvalidOperationException if either Guid is null, as for an
            // entity loaded with a null Guid.
            return new ServerReportDto
            {
                Id = Id,
                Name = Name,
                Description = Description,
                FolderId = ParentId,
                UsageType = UsageType,
                ArchiveGuid = ArchiveGuid!.Value,
                ScriptGuid = ScriptGuid!.Value,
            };
        }

        /// <summary>
        /// Преобразует сущность в объект передачи данных сервера для создания или обновления серверного отчёта.
        /// </summary>
        /// <returns><see cref="ServerReportDao"/></returns>
        /// <exception cref="InvalidOperationException">Если сущность не является серверным отчётом</exception>
        public virtual ServerReportDao ConvertToServerReportDao()
        {
            if (_type != ReportItemTypes.ServerReport)
            {
                throw new InvalidOperationException("Метод ConvertToServerReportDao можно использовать только для серверных отчётов");
            }

            // Same Guid rule as ConvertToServerReportDto. The usage type is sent as its integer
            // value, and FolderId may be null.
            return new ServerReportDao
            {
                Id = Id,
                Name = Name,
                Description = Description,
                FolderId = ParentId,
                UsageType = (int)UsageType,
                ArchiveGuid = ArchiveGuid!.Value,
                ScriptGuid = ScriptGuid!.Value,
            };
        }
    }
}
