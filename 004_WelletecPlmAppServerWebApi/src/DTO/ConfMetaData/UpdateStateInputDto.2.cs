/*
 * Input for changing a state's name and icon, with UpdateIcon and SaveHistory flags.
 */
namespace Welletec.Plm.AppServer.WebApi.DTO.ConfMetaData
{
    public class UpdateStateInputDto
    {
        public string Name { get; set; } = null!;
        public string NewName { get; set; } = null!;
        public byte[] Icon { get; set; } = null!;
        public bool SaveHistory { get; set; }
        public bool UpdateIcon { get; set; }
    }
}
