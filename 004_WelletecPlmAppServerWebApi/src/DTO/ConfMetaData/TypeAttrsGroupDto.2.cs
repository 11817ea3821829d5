/*
 * Groups GetTypeAttrsOutputDto rows under the TypeId they belong to.
 */
namespace Welletec.Plm.AppServer.WebApi.DTO.ConfMetaData
{
    public class TypeAttrsGroupDto
    {
        public int TypeId { get; set; }
        public IEnumerable<GetTypeAttrsOutputDto> Attrs {  get; set; } = null!;
    }
}
