/*
 * Request input carrying several type ids; the array is null unless it is set.
 */
namespace Welletec.Plm.AppServer.WebApi.DTO.ConfMetaData
{
    public class GetTypesAttrsInputDto
    {
        public int[] TypeIds { get; set; }
    }
}
