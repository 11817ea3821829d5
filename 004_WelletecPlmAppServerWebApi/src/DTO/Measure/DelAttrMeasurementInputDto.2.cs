/*
 * Input removing a measure from an attribute, both given by name.
 */
namespace Welletec.Plm.AppServer.WebApi.DTO.Measure
{
    public class DelAttrMeasurementInputDto
    {
        public string Attr { get; set; }
        public string Measure { get; set; }
    }
}
