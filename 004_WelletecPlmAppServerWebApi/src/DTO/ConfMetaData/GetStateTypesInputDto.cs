/*
 * Request input: a state id plus a single document flag.
 */
namespace Welletec.Plm.AppServer.WebApi.DTO.ConfMetaData
{
    public class GetStateTypesInputDto
    {
        public int StateId { get; set; }
        public bool IsDoc { get; set; }
    }
}
