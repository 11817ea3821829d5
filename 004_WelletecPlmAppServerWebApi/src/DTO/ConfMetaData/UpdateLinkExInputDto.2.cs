/*
 * Input for changing a link: new name, inverse name, optional Order, icon bytes with an UpdateIcon
 * flag, alias and description.
 */
namespace Welletec.Plm.AppServer.WebApi.DTO.ConfMetaData
{
    public class UpdateLinkExInputDto
    {
        public string Name { get; set; } = null!;
        public string NewName { get; set; } = null!;
        public string InverseName { get; set; } = null!;
        public int? Order { get; set; }
        public byte[] Icon { get; set; } = null!;
        public bool UpdateIcon { get; set; }
        public string Alias { get; set; } = null!;
        public string Description { get; set; } = null!;
    }
}
