/*
 * Maps one post row of a user, giving both the unit and the post as an id and a name.
 */
using Welletec.Plm.Common.Mapping;

namespace Welletec.Plm.AppServer.WebApi.DTO.WorkFlow.OrgStructure
{
    /// <summary>
    /// Должность пользователя; флаги - 0 или 1.
    /// </summary>
    public class GetUsersRoleInfoOutputDto
    {
        [Column("_USERID")]
        public int UserId { get; set; }

        [ColumnNullable("_UNITNAME")]
        public string UnitName { get; set; }

        [Column("_UNITID")]
        public int UnitId { get; set; }

        [ColumnNullable("_POSTNAME")]
        public string PostName { get; set; }

        [Column("_POSTID")]
        public int PostId { get; set; }

        /// <summary>
        /// DefaultPost, IsLeader and IsReplPosition are ints, not bools, so a caller compares them
        /// with 1 rather than using them in conditions directly.
        /// </summary>
        [Column("_DEFAULTPOST")]
        public int DefaultPost { get; set; }

        [Column("_ISLEADER")]
        public int IsLeader { get; set; }

        [Column("_IS_REPL_POSITION")]
        public int IsReplPosition { get; set; }
    }
}
