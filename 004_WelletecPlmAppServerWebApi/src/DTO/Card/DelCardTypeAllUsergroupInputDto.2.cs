/*
 * Input pairing a CardName with a TypeName; both start null.
 */
namespace Welletec.Plm.AppServer.WebApi.DTO.Card
{
    public class DelCardTypeAllUsergroupInputDto
    {
        public string CardName { get; set; } = null!;
        public string TypeName { get; set; } = null!; 
    }
}
