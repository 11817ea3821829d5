/*
 * Input linking an attribute to a measure by name, with a default flag.
 */
namespace Welletec.Plm.AppServer.WebApi.DTO.Measure
{
    public class AddAttrMeasurementInputDto
    {
        public string Attr { get; set; }
        public string Measure { get; set; }
        public bool Default { get; set; }
    }
}
