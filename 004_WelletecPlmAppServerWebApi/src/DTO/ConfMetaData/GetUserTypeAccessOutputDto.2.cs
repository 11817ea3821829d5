/*
 * Access row with id and name plus default access, maximum access and AllowCreate, all three
 * shorts, each tagged with its column.
 */
using Welletec.Plm.Common.Mapping;

namespace Welletec.Plm.AppServer.WebApi.DTO.ConfMetaData
{
    public class GetUserTypeAccessOutputDto
    {
        [Column("_ID")]
        public int Id { get; set; }

        [Column("_NAME")]
        public string Name { get; set; } = null!;

        [Column("_DEF_ACCESS")]
        public short DefAccess { get; set; }

        [Column("_MAX_ACCESS")]
        public short MaxAccess { get; set; }

        [Column("_ALLOW_CREATE")]
        public short AllowCreate { get; set; }
    }
}
