/*
 * Pairs a fixed context id with the AbsLink id to unfix.
 */
namespace Welletec.Plm.AppServer.WebApi.DTO.Effectivity
{
    public class UnfixAbsLinkInputDto
    {
        public int FixedContextId { get; set; }
        public int AbsLinkId { get; set; }
    }
}
