/*
 * Input for a state with a name, icon bytes, alias and description; Icon stays null when not set.
 */
namespace Welletec.Plm.AppServer.WebApi.DTO.ConfMetaData
{
    public class NewStateExInputDto 
    {
        public string Name { get; set; } = null!;        
        public byte[] Icon { get; set; } = null!;
        public string Alias { get; set; } = null!;
        public string Description { get; set; } = null!;
    }
}
