/*
 * Plain profile descriptor: id, name and a flag for system profiles.
 */
namespace Welletec.Plm.AppServer.WebApi.DTO.DisplayOptions
{
    public sealed class ProfileDto
    {
        public int Id { get; set; }
        public string Name { get; set; }
        public bool IsSystem { get; set; }
    }
}
