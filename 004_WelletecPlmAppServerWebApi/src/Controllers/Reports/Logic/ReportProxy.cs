using CSharpFunctionalExtensions;

using Welletec.Plm.AppServer.WebApi.Controllers.DisplayOptions.Logic.Common;
using Welletec.Plm.AppServer.WebApi.Enums;

namespace Welletec.Plm.AppServer.WebApi.Controllers.Reports.Logic
{
    using Report = Welletec.Plm.AppServer.WebApi.Entities.Report;

    /// <summary>
    /// Wraps a Report and forwards every member to it. The one added behaviour is that Parameters
    /// are read from the gateway on first access and merged into the wrapped report.
    /// </summary>
    public sealed class ReportProxy: Report, IEntityProxy<Report, int>
    {
        private readonly Report _subject;

        private readonly IReportGateway _reportGateway;

        /// <summary>
        /// Set only after a successful load and write-back. If the gateway call throws, it stays
        /// false and the next read tries again.
        /// </summary>
        private bool _parametersIsInitialized;

        /// <summary>
        /// Исходный объект
        /// </summary>
        public Report Subject => _subject;

        public ReportProxy(Report subject, IReportGateway reportGateway)
        {
            _subject = subject ?? throw new ArgumentNullException(nameof(subject));
            _reportGateway = reportGateway ?? throw new ArgumentNullException(nameof(reportGateway));
        }

        /// <summary>
        /// Конвертирует в DTO
        /// </summary>
        public override ReportItemDto ConvertToItemDto() => _subject.ConvertToItemDto();

        /// <summary>
        /// Id
        /// </summary>
        public override int Id => _subject.Id;

        /// <summary>
        /// Наименование
        /// </summary>
        public override string Name { get => _subject.Name; set => _subject.Name = value; }

        /// <summary>
        /// Id родительского объекта
        /// </summary>
        public override int? ParentId { get => _subject.ParentId; set => _subject.ParentId = value; }

        /// <summary>
        /// Описание
        /// </summary>
        public override string? Description => _subject.Description;

        /// <summary>
        /// Тип объекта
        /// </summary>
        public override ReportItemTypes Type => _subject.Type;

        /// <summary>
        /// Тип использования
        /// </summary>
        public override ObjectUsageTypes UsageType { get => _subject.UsageType; set => _subject.UsageType = value; }

        /// <summary>
        /// Название шаблона
        /// </summary>
        public override string? TemplateName => _subject.TemplateName;

        /// <summary>
        /// Описание шаблона
        /// </summary>
        public override string? TemplateDescription => _subject.TemplateDescription;

        /// <summary>
        /// Путь к файлу шаблона
        /// </summary>
        public override string? TemplateFilePath => _subject.TemplateFilePath;

        /// <summary>
        /// Имя файла шаблона
        /// </summary>
        public override string? TemplateFileName => _subject.TemplateFileName;

        /// <summary>
        /// Тип шаблона
        /// </summary>
        public override string? TemplateType => _subject.TemplateType;

        /// <summary>
        /// Признак можно ли установить переданный шаблон
        /// (если имеется шаблон с таким именем, но различным именем файла - нельзя)
        /// </summary>
        public override Result CanSetTemplate(string templateName, string templateFileName)
            => _subject.CanSetTemplate(templateName, templateFileName);

        /// <summary>
        /// Установить шаблон
        /// </summary>
        /// <remarks>При установке шаблона с новым именем у отчета сменяется шаблон</remarks>
        public override void SetTemplate(string templateFileName, string templateFilePath, string templateName, string templateDescription, string templateType)
            => _subject.SetTemplate(templateFileName, templateFilePath, templateName, templateDescription, templateType);

        /// <summary>
        /// Признак помещения в избранное
        /// </summary>
        public override bool IsFavorite { get => _subject.IsFavorite; set => _subject.IsFavorite = value; }

        /// <summary>
        /// Процедура
        /// </summary>
        public override string? ProcedureName => _subject.ProcedureName;

        /// <summary>
        /// Установить наименование процедуры
        /// </summary>
        /// <remarks>При установке наименования процедуры сбрасывается скрипт и архив</remarks>
        public override void SetProcedureName(string procedureName) => _subject.SetProcedureName(procedureName);

        /// <summary>
        /// Идентификатор архива
        /// </summary>
        public override Guid? ArchiveGuid => _subject.ArchiveGuid;

        /// <summary>
        /// Установить идентификатор архива
        /// </summary>
        /// <remarks>При установке идентификатора архива сбрасывается наименование процедуры и скрипт</remarks>
        public override void SetArchiveGuid(Guid archiveGuid) => _subject.SetArchiveGuid(archiveGuid);

        /// <summary>
        /// Идентификатор скрипта
        /// </summary>
        public override Guid? ScriptGuid => _subject.ScriptGuid;

        /// <summary>
        /// Установить идентификатор скрипта
        /// </summary>
        /// <remarks>При установке идентификатора скрипта сбрасывается наименование процедуры и архив</remarks>
        public override void SetScriptGuid(Guid scriptGuid) => _subject.SetScriptGuid(scriptGuid);

        /// <summary>
        /// Установить описание
        /// </summary>
        public override void SetDescription(string description) => _subject.SetDescription(description);

        /// <summary>
        /// Параметры
        /// </summary>
        public override IReadOnlyList<ReportParameter> Parameters
        {
            get
            {
                // The copy is taken before loading, so parameters the subject already holds, such
                // as ones added before the first read, come first and stored ones are appended
                // after them.
                var propertiesToReturn = _subject.Parameters.ToList();

                // After the first load, every read returns a fresh copy of the subject's list
                // without calling the gateway.
                if (_parametersIsInitialized)
                {
                    return propertiesToReturn;
                }

                // While loads succeed, this runs at most once per proxy instance.
                var daos = _reportGateway.GetReportParameters(this.Id);
                var properties = daos.Select(MapReportParameter).ToList();

                propertiesToReturn.AddRange(properties);

                // Writes the merged list into the subject's backing field by reflection, so the
                // subject's own lookups used by GetParameterById and GetParameterByName see the
                // loaded parameters.
                EntityReflectionHelper.SetValueToFieldByPropertyIntEntity(_subject, nameof(_subject.Parameters), propertiesToReturn);
                _parametersIsInitialized = true;

                return propertiesToReturn;
            }
        }

        /// <summary>
        /// Создает дочерний объект класса Параметр
        /// </summary>
        private ReportParameter MapReportParameter(ReportParameterDao dao)
        {
            // Built through the reflection helper rather than the public constructor, so the name
            // null check and the enum checks do not run; stored integers are cast as they are.
            var r = EntityReflectionHelper.CreateIntEntity<ReportParameter>();
            EntityReflectionHelper.SetIntId(r, dao.Id);
            EntityReflectionHelper.SetValueToFieldByPropertyIntEntity(r, nameof(r.Name), dao.Name);
            EntityReflectionHelper.SetValueToFieldByPropertyIntEntity(r, nameof(r.Description), dao.Description);
            EntityReflectionHelper.SetValueToFieldByPropertyIntEntity(r, nameof(r.Type), (ReportParameterTypes)dao.Type);
            EntityReflectionHelper.SetValueToFieldByPropertyIntEntity(r, nameof(r.DefaultValue), dao.DefaultValue);
            EntityReflectionHelper.SetValueToFieldByPropertyIntEntity(r, nameof(r.MinValue), dao.MinValue);
            EntityReflectionHelper.SetValueToFieldByPropertyIntEntity(r, nameof(r.MaxValue), dao.MaxValue);
            EntityReflectionHelper.SetValueToFieldByPropertyIntEntity(r, nameof(r.ControlInputType), (ReportParameterControlInputTypes)dao.ControlInputType);
            EntityReflectionHelper.SetValueToFieldByPropertyIntEntity(r, nameof(r.PossibleValues), dao.PossibleValues);
            return r;
        }

        /// <summary>
        /// Параметры для добавления
        /// </summary>
        public override IReadOnlyList<ReportParameter> ParametersForAdding => _subject.ParametersForAdding;

        /// <summary>
        /// Добавить параметр
        /// </summary>
        public override void AddParameter(ReportParameter parameter) => _subject.AddParameter(parameter);

        /// <summary>
        /// Параметры для удаления
        /// </summary>
        public override IReadOnlyList<ReportParameter> ParametersForDeleting => _subject.ParametersForDeleting;

        /// <summary>
        /// Удалить параметр
        /// </summary>
        public override void DeleteParameter(ReportParameter parameter) => _subject.DeleteParameter(parameter);

        /// <summary>
        /// Получает параметр по id
        /// </summary>
        public override Result<ReportParameter> GetParameterById(int id)
        {
            // Without this read, the subject would search only the parameters it held before
            // loading.
            _ = Parameters; // Загрузка параметров
            return _subject.GetParameterById(id);
        }

        /// <summary>
        /// Получает параметр по имени
        /// </summary>
        public override ReportParameter? GetParameterByName(string name)
        {
            // This is the same load-before-search step as in GetParameterById.
            _ = Parameters; // Загрузка параметров
            return _subject.GetParameterByName(name);
        }

        /// <summary>
        /// Neither conversion reads Parameters, so no load is triggered here; they see whatever the
        /// subject holds at the time.
        /// </summary>
        public override ServerReportDto ConvertToServerReportDto() => _subject.ConvertToServerReportDto();

        public override ServerReportDao ConvertToServerReportDao() => _subject.ConvertToServerReportDao();
    }
}
