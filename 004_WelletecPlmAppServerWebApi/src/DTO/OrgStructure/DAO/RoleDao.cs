/*
 * Row shapes for roles, read by column name. RoleDao holds a role with its description and SSO
 * guid. RoleDaoFromPost and RoleDaoFromUser declare the same five columns and differ only in their
 * class names.
 */
using System;
using Welletec.Plm.Common.Mapping;

namespace Welletec.Plm.AppServer.WebApi.DTO.OrgStructure.DAO
{
    public sealed class RoleDao
    {
        [Column("_ID")]
        public int Id { get; set; }
        
        [Column("_NAME")]
        public string Name { get; set; }

        /// <summary>
        /// Description is filled from the _FULLNAME column, so the property name does not match its
        /// source column.
        /// </summary>
        [Column("_FULLNAME")]
        public string Description { get; set; }

        [Column("_IS_ADMIN")]
        public bool IsAdmin { get; set; }

        /// <summary>
        /// An int here, while RoleDaoFromPost and RoleDaoFromUser read the same _IS_SYSTEM column
        /// as a bool.
        /// </summary>
        [Column("_IS_SYSTEM")]
        public int IsSystem { get; set; }

        /// <summary>
        /// ColumnNullable together with Guid? lets a missing SSO guid map to null.
        /// </summary>
        [ColumnNullable("_SSO_GUID")]
        public Guid? SSOGuid { get; set; }
    }

    public sealed class RoleDaoFromPost
    {
        [Column("_ID")]
        public int Id { get; set; }
        
        [Column("_NAME")]
        public string Name { get; set; }

        [Column("_IS_ADMIN")]
        public bool IsAdmin { get; set; }

        [Column("_IS_SYSTEM")]
        public bool IsSystem { get; set; }

        [Column("_IS_REPL_ROLE")]
        public int IsDeputyRole { get; set; }

    }

    public sealed class RoleDaoFromUser
    {
        [Column("_ID")]
        public int Id { get; set; }
        
        [Column("_NAME")]
        public string Name { get; set; }

        [Column("_IS_ADMIN")]
        public bool IsAdmin { get; set; }

        [Column("_IS_SYSTEM")]
        public bool IsSystem { get; set; }

        [Column("_IS_REPL_ROLE")]
        public int IsDeputyRole { get; set; }
    }
}
