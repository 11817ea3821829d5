using Welletec.Plm.AppServer.WebApi.Controllers.Reports.Logic;
using Welletec.Plm.AppServer.WebApi.Enums;

namespace Welletec.Plm.AppServer.WebApi.Entities
{
    /// <summary>
    /// Модель описывает сущность папки для отчётов в системе.
    /// </summary>
    public class ReportFolder : ReportItem
    {
        /// <summary>
        /// Конструктор.
        /// Используется для ORM.
        /// Не использовать в коде для создания неинициализированных сущностей!
        /// </summary>
        protected ReportFolder()
        {
        }

        /// <summary>
        /// Конструктор.
        /// Создаёт новую сущность папки для отчётов.
        /// </summary>
        /// <param name="name">Название папки</param>
        /// <param name="folderId">Идентификатор родительской папки</param>
        public ReportFolder(string name, int? folderId)
            : base(name, folderId, ReportItemTypes.Folder, ObjectUsageTypes.Unknown)
        {
        }

        /// <inheritdoc/>
        public override ReportItemDto ConvertToItemDto()
        {
            // Folders carry none of the report fields, so these are always null and IsFavorite is
            // always false. A folder made by the public constructor starts with usage type
            // Unknown.
            return new ReportItemDto
            {
                Id = Id,
                ParentId = ParentId,
                Name = Name,
                Description = Description,
                Type = Type,
                UsageType = UsageType,
                ProcedureName = null,
                TemplateName = null,
                TemplateDescription = null,
                TemplatePath = null,
                TemplateType = null,
                IsFavorite = false,
                ArchiveGuid = null,
                ScriptGuid = null,
            };
        }
    }
}
