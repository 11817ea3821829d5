/*
 * Wraps an array of link updates so that several can be sent in one input.
 */
namespace Welletec.Plm.AppServer.Contracts.Models
{
    public class UpdLinksInputModel
    {
        public UpdLinkModel[] UpdLinksModel { get; set; }
    }
}
