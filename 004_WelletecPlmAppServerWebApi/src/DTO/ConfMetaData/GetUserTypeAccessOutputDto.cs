/*
 * Holds one user-access row for a type: id and name with default access, maximum access and a
 * create flag, all short values rather than the AccessLevels enum used in
 * GetTypeStateACLOutputDto.
 */
namespace Welletec.Plm.AppServer.WebApi.DTO.ConfMetaData
{
    public class GetUserTypeAccessOutputDto
    {
        [Welletec.Plm.Common.Mapping.Column("_ID")]
        public int Id { get; set; }
        [Welletec.Plm.Common.Mapping.Column("_NAME")]
        public string Name { get; set; }
        [Welletec.Plm.Common.Mapping.Column("_DEF_ACCESS")]
        public short DefAccess { get; set; }
        [Welletec.Plm.Common.Mapping.Column("_MAX_ACCESS")]
        public short MaxAccess { get; set; }
        [Welletec.Plm.Common.Mapping.Column("_ALLOW_CREATE")]
        public short AllowCreate { get; set; }
    }
}
