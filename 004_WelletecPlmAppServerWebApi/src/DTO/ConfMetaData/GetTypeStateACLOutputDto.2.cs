/*
 * Access row for a type state: id and name plus admin, access-level and create fields, each tagged
 * with the column it is paired with.
 */
using Welletec.Plm.Common.Mapping;

namespace Welletec.Plm.AppServer.WebApi.DTO.ConfMetaData
{
    public class GetTypeStateACLOutputDto    
    {
        [Column("_ID")]
        public int Id { get; set; }

        [Column("_NAME")]
        public string Name { get; set; } = null!;

        /// <summary>
        /// IsAdmin, both access levels and AllowCreate are shorts, not bools, so callers compare
        /// numbers; Inherited alone is an int.
        /// </summary>
        [Column("_IS_ADMIN")]
        public short IsAdmin { get; set; }

        [Column("_DEF_ACCESS")]
        public short DefAccess { get; set; }

        [Column("_MAX_ACCESS")]
        public short MaxAccess { get; set; }

        [Column("_ALLOW_CREATE")]
        public short AllowCreate { get; set; }

        [Column("_INHERITED")]
        public int Inherited { get; set; }

    }
}
