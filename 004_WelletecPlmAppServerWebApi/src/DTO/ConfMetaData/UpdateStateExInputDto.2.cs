/*
 * Input for changing a state from Name to NewName, with icon bytes, an UpdateIcon flag, alias and
 * description.
 */
namespace Welletec.Plm.AppServer.WebApi.DTO.ConfMetaData
{
    public class UpdateStateExInputDto
    {
        public string Name { get; set; } = null!;
        public string NewName { get; set; } = null!;
        public byte[] Icon { get; set; } = null!;
        public bool UpdateIcon { get; set; }
        public string Alias { get; set; } = null!;
        public string Description { get; set; } = null!;
    }
}
