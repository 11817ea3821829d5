/*
 * Input identifying an object both by type, product and version-number strings and by IdVersion,
 * plus an integer Params.
 */
namespace Welletec.Plm.AppServer.WebApi.DTO.CheckOut
{
    public class UnlockObjectInputDto
    {
        public string TypeName { get; set; } = null!;
        public string ProductName { get; set; } = null!;
        public string VersionNumber { get; set; } = null!;
        public int IdVersion { get; set; } 
        public int Params { get; set; }
    }
}
