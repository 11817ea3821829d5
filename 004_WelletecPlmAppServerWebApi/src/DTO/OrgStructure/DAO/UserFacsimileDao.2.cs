/*
 * Single-column row that carries the _FACSIMILE value as raw bytes.
 */
using Welletec.Plm.Common.Mapping;

namespace Welletec.Plm.AppServer.WebApi.DTO.OrgStructure.DAO
{
    public sealed class UserFacsimileDao
    {
        [Column("_FACSIMILE")]
        public byte[] Facsimile { get; set; }
    }
}
