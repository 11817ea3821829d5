/*
 * A mark given both by int code and by name.
 */
namespace Welletec.Plm.AppServer.WebApi.DTO.Correspondence
{
    public class NewLetterMarkInputDto
    {
        public int MarkCode { get; set; }
        public string MarkName { get; set; }
    }
}
