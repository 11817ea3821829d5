/*
 * Ties an object to a sign type and sign version; the idVersion property is tagged with the
 * _ID_OBJECT column name.
 */
using Welletec.Plm.Common.Mapping;

namespace Welletec.Plm.AppServer.WebApi.AppServerDTO
{
    public class InfoAboutSignRoleDto
    {
        [Column("_ID_OBJECT")]
        public int idVersion { get; set; }
        [Column("_SIGN_TYPE")]
        public int signType { get; set; }
        [Column("_SIGN_VERSION")]
        public int signVersion { get; set; }
    }
}
