/*
 * Maps one row of the role structure, where each row has a Parent id, its own Id and a Type, and
 * carries name, user, contact, period and path fields side by side, most of them marked
 * ColumnNullable.
 */
using Welletec.Plm.Common.Mapping;

namespace Welletec.Plm.AppServer.WebApi.DTO.WorkFlow.OrgStructure
{
    /// <summary>
    /// Строка ролевой структуры.
    /// </summary>
    public class GetRoleTreeOutputDto
    {
        [Column("_PARENT")]
        public int Parent { get; set; }

        [Column("_ID")]
        public int Id { get; set; }

        [ColumnNullable("_NAME")]
        public string Name { get; set; }

        [Column("_TYPE")]
        public int Type { get; set; }

        [ColumnNullable("_USERNAME")]
        public string Username { get; set; }

        [ColumnNullable("_FULLNAME")]
        public string Fullname { get; set; }

        [ColumnNullable("_MAIL")]
        public string Mail { get; set; }

        /// <summary>
        /// Limit duration, both dates and status are nullable value types paired with
        /// ColumnNullable, so null stays apart from 0 or DateTime.MinValue.
        /// </summary>
        [ColumnNullable("_LIMITDURATION")]
        public int? Limitduration { get; set; }

        [ColumnNullable("_DATEBEFORE")]
        public DateTime? Datebefore { get; set; }

        [ColumnNullable("_DATEAFTER")]
        public DateTime? Dateafter { get; set; }

        [ColumnNullable("_STATUS")]
        public int? Status { get; set; }

        [ColumnNullable("_PHONE")]
        public string Phone { get; set; }

        [ColumnNullable("_WEBPAGE")]
        public string Webpage { get; set; }

        [ColumnNullable("_CODE")]
        public string Code { get; set; }

        [ColumnNullable("_DESCRIPTION")]
        public string Description { get; set; }

        [ColumnNullable("_LEADER")]
        public int? Leader { get; set; }

        [ColumnNullable("_PATH")]
        public string Path { get; set; }

        /// <summary>
        /// CanCreateRepl and IsReplPosition come as ints, not bools.
        /// </summary>
        [Column("_CAN_CREATE_REPL")]
        public int CanCreateRepl { get; set; }

        [Column("_IS_REPL_POSITION")]
        public int IsReplPosition { get; set; }

        /// <summary>
        /// SsoGuid here is a Guid?, whereas GetUserPropertiesOutputDto keeps _SSO_GUID as a string.
        /// </summary>
        [ColumnNullable("_SSO_GUID")]
        public Guid? SsoGuid { get; set; }
    }
}
