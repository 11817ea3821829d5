using Welletec.Plm.AppServer.WebApi.DTO.GlobalReportService;
using CSharpFunctionalExtensions;

namespace Welletec.Plm.AppServer.WebApi.Controllers.Reports.Logic
{
    /// <summary>
    /// Шаблон отчёта. A server template keeps its file in the template storage under ArchiveGuid.
    /// The repository fills the fields by reflection, so each property keeps a field named after it.
    /// </summary>
    public class ReportTemplate : Entity<int>
    {
        private string _name;
        private string? _description;
        private string _fileName;
        private string _filePath;
        private string _type;
        private Guid? _archiveGuid;
        private bool _isServerTemplate;

        public virtual string Name { get => _name; set => _name = value; }

        public virtual string? Description { get => _description; set => _description = value; }

        public virtual string FileName => _fileName;

        public virtual string FilePath => _filePath;

        /// <summary>
        /// For a server template this is the extension of its file, for example ".frx".
        /// </summary>
        public virtual string Type => _type;

        public virtual Guid? ArchiveGuid => _archiveGuid;

        public virtual bool IsServerTemplate => _isServerTemplate;

        /// <summary>
        /// Used by the repository, which fills the fields after creating the entity.
        /// </summary>
        protected ReportTemplate()
        {
        }

        /// <summary>
        /// A new server template: its name also serves as its file name, and its file lives in the
        /// template storage under <paramref name="archiveGuid"/>.
        /// </summary>
        public ReportTemplate(string name, string type, Guid archiveGuid)
        {
            _name = name ?? throw new ArgumentNullException(nameof(name));
            _fileName = name;
            _type = type;
            _archiveGuid = archiveGuid;
            _isServerTemplate = archiveGuid != Guid.Empty;
        }

        public virtual void SetType(string type)
        {
            _type = type;
        }

        /// <exception cref="InvalidOperationException">Шаблон не является серверным</exception>
        public virtual ServerTemplateDto ConvertToServerTemplateDto()
        {
            if (!_isServerTemplate)
            {
                throw new InvalidOperationException("Метод ConvertToServerTemplateDto можно использовать только для серверных шаблонов");
            }

            return new ServerTemplateDto
            {
                Id = Id,
                Name = Name,
                Description = Description,
                Type = Type,
                ArchiveGuid = ArchiveGuid!.Value,
            };
        }

        /// <summary>
        /// The same fields as ConvertToServerTemplateDto, as the row the contract returns in a TableResult.
        /// </summary>
        public virtual ServerTemplateDao ConvertToServerTemplateDao()
        {
            var dto = ConvertToServerTemplateDto();
            return new ServerTemplateDao
            {
                Id = dto.Id,
                Name = dto.Name,
                Description = dto.Description,
                Type = dto.Type,
                ArchiveGuid = dto.ArchiveGuid,
            };
        }
    }
}
