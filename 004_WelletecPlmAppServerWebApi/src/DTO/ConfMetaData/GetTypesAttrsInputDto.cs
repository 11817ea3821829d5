/*
 * Carries an array of type ids; nothing in this class checks it for null or emptiness.
 */
namespace Welletec.Plm.AppServer.WebApi.DTO.ConfMetaData
{
    public class GetTypesAttrsInputDto
    {
        public int[] TypeIds { get; set; }
    }
}
