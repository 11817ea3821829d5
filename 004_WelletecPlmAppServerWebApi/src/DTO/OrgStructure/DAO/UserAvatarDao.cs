/*
 * Single-column row that carries the _PHOTO value as raw bytes.
 */
using Welletec.Plm.Common.Mapping;

namespace Welletec.Plm.AppServer.WebApi.DTO.OrgStructure.DAO
{
    public sealed class UserAvatarDao
    {
        [Column("_PHOTO")]
        public byte[] Avatar { get; set; }
    }
}
