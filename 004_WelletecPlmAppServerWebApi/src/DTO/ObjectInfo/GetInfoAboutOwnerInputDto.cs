/*
 * Input carrying an int array of version ids for an owner lookup.
 */
namespace Welletec.Plm.AppServer.WebApi.DTO.ObjectInfo
{
    public class GetInfoAboutOwnerInputDto
    {
        public int[] IdsVersion { get; set; }
    }
}
