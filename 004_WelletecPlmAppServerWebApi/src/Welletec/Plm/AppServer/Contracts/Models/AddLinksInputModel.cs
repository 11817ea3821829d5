/*
 * Wraps an array of links so that several can be sent in one input.
 */
namespace Welletec.Plm.AppServer.Contracts.Models
{
    public class AddLinksInputModel
    {
        public AddLinkModel[] Links { get; set; }
    }
}
