/*
 * Request input: a type id and a state id.
 */
namespace Welletec.Plm.AppServer.WebApi.DTO.ConfMetaData
{
    public class GetStateNextStatesInputDto
    {
        public int TypeId { get; set; }
        public int StateId { get; set; }
    }
}
