/*
 * Input for creating a BO object: type, location, many-to-one product and a WithLinks flag.
 */
namespace Welletec.Plm.AppServer.WebApi.DTO.EditObject
{
    public class CreateBoObjectInputDto
    {
        public string Type { get; set; }

        public string Location { get; set; }

		public string ManyToOneProduct { get; set; }

		public bool WithLinks { get; set; }
    }
}
