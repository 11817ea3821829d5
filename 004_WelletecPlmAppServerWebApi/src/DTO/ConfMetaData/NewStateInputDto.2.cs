/*
 * Input for a state with a name, icon bytes and a SaveHistory flag.
 */
namespace Welletec.Plm.AppServer.WebApi.DTO.ConfMetaData
{
    public class NewStateInputDto
    {
        public string Name { get; set; } = null!;        
        public byte[] Icon { get; set; } = null!;
        public bool SaveHistory { get; set; }        
    }
}
