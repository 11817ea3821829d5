/*
 * Holds one access-control row for a type in a state: id, name, an admin flag, default and maximum
 * access as AccessLevels values, a create flag, inheritance and a delete flag.
 */
using Welletec.Plm.AppServer.WebApi.Enums;

namespace Welletec.Plm.AppServer.WebApi.DTO.ConfMetaData
{
    public class GetTypeStateACLOutputDto
    {
        [Welletec.Plm.Common.Mapping.Column("_ID")]
        public int Id { get; set; }
        [Welletec.Plm.Common.Mapping.Column("_NAME")]
        public string Name { get; set; }
        [Welletec.Plm.Common.Mapping.Column("_IS_ADMIN")]
        public short IsAdmin { get; set; }
        [Welletec.Plm.Common.Mapping.Column("_DEF_ACCESS")]
        public AccessLevels DefAccess { get; set; }
        [Welletec.Plm.Common.Mapping.Column("_MAX_ACCESS")]
        public AccessLevels MaxAccess { get; set; }
        [Welletec.Plm.Common.Mapping.Column("_ALLOW_CREATE")]
        public short AllowCreate { get; set; }
        [Welletec.Plm.Common.Mapping.Column("_INHERITED")]
        public int Inherited { get; set; }
        /// <summary>
        /// Unlike AllowCreate, which is short, this flag is typed as int.
        /// </summary>
        [Welletec.Plm.Common.Mapping.Column("_ALLOW_DELETE")]
        public int AllowDelete { get; set; }
    }
}
