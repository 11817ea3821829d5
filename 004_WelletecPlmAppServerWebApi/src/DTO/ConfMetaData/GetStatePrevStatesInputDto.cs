/*
 * Request input: a type id and a state id, as in GetStateNextStatesInputDto.
 */
namespace Welletec.Plm.AppServer.WebApi.DTO.ConfMetaData
{
    public class GetStatePrevStatesInputDto
    {
        public int TypeId { get; set; }
        public int StateId { get; set; }
    }
}
