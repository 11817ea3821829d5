/*
 * Carries parent, child and link names with a quantity flag, an int multiplicity value and a
 * rights flag.
 */
namespace Welletec.Plm.AppServer.WebApi.DTO.ConfMetaData
{
    public class AddTypeLinkInputDto
	{
        public string Parent { get; set; }
		public string Child { get; set; }
		public string Link { get; set; }
		public bool Quantity { get; set; }
		public int MultLink { get; set; }
		public bool TransRight { get; set; }
	}
}
