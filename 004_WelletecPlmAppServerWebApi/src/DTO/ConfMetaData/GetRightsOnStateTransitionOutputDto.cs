/*
 * Pairs a transition id with an Allowed value that is stored as an int rather than a bool.
 */
using Welletec.Plm.Common.Mapping;

namespace Welletec.Plm.AppServer.WebApi.DTO.ConfMetaData
{
    public class GetRightsOnStateTransitionOutputDto
    {
        [Column("_ID_TRANSITION")]
        public int TransitionId { get; set; }

        [Column("_ALLOWED")]
        public int Allowed { get; set; }
    }
}
