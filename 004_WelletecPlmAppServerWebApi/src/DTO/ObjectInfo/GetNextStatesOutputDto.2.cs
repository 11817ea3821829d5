/*
 * Pairs an _ID_VERSION column with an _ID_STATE column, both held as int.
 */
using Welletec.Plm.Common.Mapping;

namespace Welletec.Plm.AppServer.WebApi.DTO.ObjectInfo
{
    public class GetNextStatesOutputDto
    {
        [Column("_ID_VERSION")]
        public int Id { get; set; }
        [Column("_ID_STATE")]
        public int Name { get; set; }
    }
}
