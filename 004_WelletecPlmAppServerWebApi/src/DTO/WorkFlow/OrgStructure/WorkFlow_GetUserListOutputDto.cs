using Welletec.Plm.AppServer.WebApi.Enums;
using Welletec.Plm.Common.Mapping;

namespace Welletec.Plm.AppServer.WebApi.DTO.WorkFlow.OrgStructure
{
    /// <summary>
    /// Выходной DTO WorkFlow_GetUserList.
    /// </summary>
    public class WorkFlow_GetUserListOutputDto
    {
        /// <summary>
        /// Идентификатор.
        /// </summary>
        [Column("_ID")]
        public int Id { get; set; }

        /// <summary>
        /// Имя пользователя. Неуникально вне типа объекта.
        /// </summary>
        [Column("_NAME")]
        public string Name { get; set; }

        /// <summary>
        /// Полное имя пользователя.
        /// </summary>
        [Column("_FULLNAME")]
        public string FullName { get; set; }

        /// <summary>
        /// Адрес электронной почты пользователя.
        /// </summary>
        [Column("_MAIL")]
        public string Mail { get; set; }

        /// <summary>
        /// Право создания объектов.
        /// </summary>
        [Column("_RIGHT_CREATE")]
        public int RightCreate { get; set; }

        /// <summary>
        /// Право управления маршрутами обработки.
        /// </summary>
        [Column("_RIGHT_RUN")]
        public int RightRun { get; set; }

        /// <summary>
        /// Право редактирования календаря.
        /// </summary>
        [Column("_RIGHT_EDIT_CALENDAR")]
        public int RightEditCalendar { get; set; }

        /// <summary>
        /// Является ли пользователь администратором.
        /// </summary>
        [Column("_ISADMIN")]
        public int IsAdmin { get; set; }

        /// <summary>
        /// Статус пользователя: 0 - активный, 1 – заблокированный, 2 - удаленный.
        /// </summary>
        [Column("_STATUS")]
        public UserStatuses Status { get; set; }

        /// <summary>
        /// Идентификатор пользователя в глобальном каталоге.
        /// </summary>
        [Column("_GUID")]
        public string? Guid { get; set; }
    }
}
