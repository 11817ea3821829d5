/*
 * Gives a new role's name, icon bytes and an int IsSingle value.
 */
namespace Welletec.Plm.AppServer.WebApi.DTO.ConfMetaData
{
    public class CreateSignRoleInputDto
    {
        public string RoleName { get; set; }
        public byte[] Icon { get; set; }
        public int IsSingle { get; set; }
    }
}
