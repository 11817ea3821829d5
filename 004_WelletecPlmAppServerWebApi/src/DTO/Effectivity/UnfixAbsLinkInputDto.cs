/*
 * Pairs a fixed context id with an AbsLinkId for unfixing.
 */
namespace Welletec.Plm.AppServer.WebApi.DTO.Effectivity
{
    public class UnfixAbsLinkInputDto
    {
        public int FixedContextId { get; set; }

        public int AbsLinkId { get; set; }
    }
}
