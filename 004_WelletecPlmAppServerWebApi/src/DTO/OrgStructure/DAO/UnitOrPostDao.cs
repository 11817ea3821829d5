/*
 * Row mapped by column name that describes either a unit or a post, with Type telling which. Most
 * columns use ColumnNullable so that nulls can be stored. PostIsManager and FullPathToPost are
 * null when Type is not Post.
 */
using System;
using System.Xml.Serialization;
using Welletec.Plm.Common.Mapping;

namespace Welletec.Plm.AppServer.WebApi.DTO.OrgStructure.DAO
{
    public sealed class UnitOrPostDao
    {
        [Column("_PARENT")]
        public int DepartmentParentId { get; set; }

        [Column("_ID")]
        public int Id { get; set; }

        [Column("_NAME")]
        public string Name { get; set; }

        /// <summary>
        /// This value decides whether the post-only fields PostIsManager and FullPathToPost hold
        /// values or null.
        /// </summary>
        [Column("_TYPE")]
        public int Type { get; set; }

        [ColumnNullable("_USERNAME")]
        public string UserName { get; set; }

        /// <summary>
        /// Nullable like UserName, so a null here is accepted by the nullable mapping
        /// path.
        /// </summary>
        [ColumnNullable("_FULLNAME")]
        public string UserFullName { get; set; }

        [ColumnNullable("_MAIL")]
        public string UserEmail { get; set; }

        /// <summary>
        /// These are nullable value types so the ColumnNullable mapping has a null to store. A
        /// plain int or DateTime could not hold one.
        /// </summary>
        [ColumnNullable("_LIMITDURATION")]
        public int? LimitDuration { get; set; }

        [ColumnNullable("_DATEBEFORE")]
        public DateTime? DateBefore { get; set; }

        [ColumnNullable("_DATEAFTER")]
        public DateTime? DateAfter { get; set; }
        
        [ColumnNullable("_STATUS")]
        public int? UserStatus { get; set; }

        [ColumnNullable("_PHONE")]
        public string Phone { get; set; }

        [ColumnNullable("_WEBPAGE")]
        public string WebPage { get; set; }

        [ColumnNullable("_CODE")]
        public string Code { get; set; }

        [ColumnNullable("_DESCRIPTION")]
        public string Description { get; set; }

        /// <summary>
        /// Null если type не равно Post
        /// </summary>
        [ColumnNullable("_LEADER")]
        public int? PostIsManager { get; set; }

        /// <summary>
        /// Null если type не равно Post
        /// </summary>
        [ColumnNullable("_PATH")]
        public string FullPathToPost { get; set; }

        /// <summary>
        /// These two use Column with a plain int, unlike the fields around them, so they cannot
        /// hold null.
        /// </summary>
        [Column("_CAN_CREATE_REPL")]
        public int PostCanHaveDeputies { get; set; }

        [Column("_IS_REPL_POSITION")]
        public int UserPostIsDeputyPost { get; set; }

        /// <summary>
        /// A Guid? as in RoleDao, whereas UserDao reads _SSO_GUID as a string.
        /// </summary>
        [ColumnNullable("_SSO_GUID")]
        public Guid? SSOGuid { get; set; }
    }
}
