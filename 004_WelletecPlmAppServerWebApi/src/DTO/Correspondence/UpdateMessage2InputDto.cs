/*
 * Subject and body strings, with Priority and NotifyAboutRead nullable so a request can omit them
 * and they stay null.
 */
namespace Welletec.Plm.AppServer.WebApi.DTO.Correspondence
{
    public class UpdateMessage2InputDto
    {
        public string Subject { get; set; }

        public string Body { get; set; }

        public int? Priority { get; set; }

        public bool? NotifyAboutRead { get; set; }
    }
}
