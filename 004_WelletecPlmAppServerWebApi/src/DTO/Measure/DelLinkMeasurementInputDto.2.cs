/*
 * Input removing a measure from the link given by parent, child and link names.
 */
namespace Welletec.Plm.AppServer.WebApi.DTO.Measure
{
    public class DelLinkMeasurementInputDto
    {
        public string Parent { get; set; }
        public string Child { get; set; }
        public string Link { get; set; }
        public string Measure { get; set; }
    }
}
