/*
 * Input linking a parent-child link, given by parent, child and link names, to a measure, with a
 * default flag.
 */
namespace Welletec.Plm.AppServer.WebApi.DTO.Measure
{
    public class AddLinkMeasurementInputDto
    {
        public string Parent { get; set; }
        public string Child { get; set; }
        public string Link { get; set; }
        public string Measure { get; set; }
        public bool Default { get; set; }
    }
}
