using Welletec.Plm.Common.Mapping;

namespace Welletec.Plm.AppServer.WebApi.DTO.WorkFlow.OrgStructure
{
    /// <summary>
    /// Выходной DTO GetUsersRoleInfo(2).
    /// </summary>
    public class GetUsersRoleInfoMode2OutputDto
    {
        /// <summary>
        /// Идентификатор пользователя.
        /// </summary>
        [Column("_USERID")]
        public int UserId { get; set; }

        /// <summary>
        /// Имя подразделения.
        /// </summary>
        [Column("_UNITNAME")]
        public string UnitName { get; set; }

        /// <summary>
        /// Идентификатор подразделения.
        /// </summary>
        [Column("_UNITID")]
        public int UnitId { get; set; }

        /// <summary>
        /// Имя должности.
        /// </summary>
        [Column("_POSTNAME")]
        public string PostName { get; set; }

        /// <summary>
        /// Идентификатор должности.
        /// </summary>
        [Column("_POSTID")]
        public int PostId { get; set; }

        /// <summary>
        /// Признак, что должность является основной для пользователя.
        /// </summary>
        [Column("_DEFAULTPOST")]
        public bool DefaultPost { get; set; }

        /// <summary>
        /// Признак, что должность является руководящей.
        /// </summary>
        [Column("_ISLEADER")]
        public bool IsLeader { get; set; }

        /// <summary>
        /// Признак, что должность является замещающей.
        /// </summary>
        [Column("_IS_REPL_POSITION")]
        public bool IsReplPosition { get; set; }
    }
}
