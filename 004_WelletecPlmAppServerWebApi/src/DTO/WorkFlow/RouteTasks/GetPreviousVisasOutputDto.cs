using System;
using Welletec.Plm.AppServer.WebApi.Enums;
using System.ComponentModel.DataAnnotations;
using Welletec.Plm.AppServer.WebApi.Enums.Workflow;
using Welletec.Plm.Common.Mapping;

namespace Welletec.Plm.AppServer.WebApi.DTO.WorkFlow.RouteTasks
{
    /// <summary>
    /// Данные потока работ стадий
    /// </summary>
    public sealed class GetPreviousVisasOutputDto
    {
        /// <summary>
        /// Состояние стадии
        /// </summary>
        [Column("_STATE")]
        public StageStates State { get; set; }

        /// <summary>
        /// Дата изменения стадии
        /// </summary>
        [Column("_DATE_CHANGE")]
        public DateTime DateChange { get; set; }

        /// <summary>
        /// Идентификатор пользователя
        /// </summary>
        [Column("_ID_USER")]
        public int UserId { get; set; }

        /// <summary>
        /// Имя пользователя пользователя
        /// </summary>
        [Column("_USERNAME")]
        public string UserLogin { get; set; }

        /// <summary>
        /// ФИО пользователя
        /// </summary>
        [Column("_USER_FULLNAME")]
        public string UserFullName { get; set; }

        /// <summary>
        /// Идентификатор должности, от имени которой выполнен переход на эту стадию.
        /// Свойство может иметь значение NULL
        /// </summary>
        [Column("_ID_ROLE")]
        public int? PostId { get; set; }

        /// <summary>
        /// Название должности, от имени которой выполнен переход на эту стадию.
        /// Свойство может иметь значение NULL
        /// </summary>
        [Column("_ROLENAME")]
        public string PostName { get; set; }

        /// <summary>
        /// Является ли пользователь исполнителем стадии 
        /// 1 – исполнитель
        /// 0 – не исполнитель
        /// Свойство может иметь значение NULL
        /// </summary>
        [Column("_EXECUTOR")]
        public bool UserIsExecutor { get; set; }

        /// <summary>
        /// Является ли пользователь инициатором БП
        /// 1 – инициатор БП
        /// 0 – не является инициатором–
        /// Свойство может иметь значение NULL
        /// </summary>
        [Column("_CREATOR")]
        public bool UserIsInitiator { get; set; }

        /// <summary>
        /// Является ли пользователь инициатором стадии
        /// 1 – инициатор стадии
        /// 0 – не является инициатором
        /// Свойство может иметь значение NULL
        /// </summary>
        [Column("_AUDITOR")]
        public bool UserIsSubscriber { get; set; }

        /// <summary>
        /// Комментарий к выполнению задания
        /// Свойство может иметь значение NULL
        /// </summary>
        [Column("_RESOLUTION")]
        public string Comment { get; set; }
    }
}
