/*
 * Describes one task link: its id, direction, source task id, task id, integer link type and
 * whole-number lag, each tagged with its column name.
 */
using Welletec.Plm.Common.Mapping;

namespace Welletec.Plm.AppServer.WebApi.DTO.WorkFlow.Supr
{
    public class GetLinksAllMode0OutputDto
    {
        [Column("_ID_LINK")]
        public int IdLink { get; set; }

        [Column("_DIRECTION")]
        public int Direction { get; set; }

        [Column("_SOURCE_TASK_ID")]
        public int SourceTaskId { get; set; }

        [Column("_ID_TASK")]
        public int IdTask { get; set; }

        [Column("_LINKTYPE")]
        public int LinkType { get; set; }

        [Column("_LAG")]
        public int Lag { get; set; }
    }
}
