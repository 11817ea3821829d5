using Welletec.Plm.AppServer.WebApi.Enums;
using System.ComponentModel.DataAnnotations;
using Welletec.Plm.AppServer.WebApi.Enums.Workflow;
using Welletec.Plm.Common.Mapping;

namespace Welletec.Plm.AppServer.WebApi.DTO.WorkFlow.RouteTasks
{
    /// <summary>
    /// Данные стадии бизнес-процесса
    /// </summary>
    public sealed class AddStageDocumentsOutputDto
    {
        /// <summary>
        /// Идентификатор стадии
        /// </summary>
        [Column("_STAGE_ID")]
        public int StageId { get; set; }

        /// <summary>
        /// Идентификатор объекта из PLM
        /// </summary>
        [Column("_DOCUMENT_ID")]
        public int ObjectId { get; set; }

        /// <summary>
        /// Идентификатор конструктива из PLM
        /// </summary>
        [Column("_LINK_ID")]
        public int ParentObjectId { get; set; }

        /// <summary>
        /// Результат выполнения метода
        /// code = 0 - Документ прикреплен к стадии
        /// code = 1 - Невозможно прикрепить документ. Документ не найден
        /// code = 2 - Невозможно прикрепить документ. Documents Error
        /// code = 3 - Невозможно прикрепить документ. Добавление главных файлов документа
        /// code = 4 - Невозможно прикрепить документ. Добавление нескольких ссылок
        /// code = 5 - Невозможно прикрепить документ. Обновление облегченной ссылки
        /// code = 6 - Невозможно прикрепить документ. Error when closing the connection to DB
        /// </summary>
        [Column("_ERRCODE")]
        public int ErrorCode { get; set; }

        /// <summary>
        /// Сообщение об ошибке, если таковая возникла
        /// </summary>
        [Column("_ERRMSG")]
        public string ErrorMessage { get; set; }
    }
}
