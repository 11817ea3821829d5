/*
 * Profile row with an id, a name and a system marker, mapped by column name.
 */
using System.Xml.Serialization;
using Welletec.Plm.Common.Mapping;

namespace Welletec.Plm.AppServer.WebApi.DTO.OrgStructure.DAO
{
    public sealed class UserProfileDao
    {
        [Column("_ID")]
        public int Id { get; set; }
        
        [Column("_NAME")]
        public string Name { get; set; }

        /// <summary>
        /// An int, as in RoleDao, not a bool.
        /// </summary>
        [Column("_IS_SYSTEM")]
        public int IsSystem { get; set; }
    }
}
