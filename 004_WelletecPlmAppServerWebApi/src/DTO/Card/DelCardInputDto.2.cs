/*
 * Input with a single Name string, which is null on a new instance until it is set.
 */
namespace Welletec.Plm.AppServer.WebApi.DTO.Card
{
    public class DelCardInputDto
    {        
        public string Name { get; set; } = null!;
    }
}
