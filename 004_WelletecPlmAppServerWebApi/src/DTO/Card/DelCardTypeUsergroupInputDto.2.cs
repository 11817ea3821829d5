/*
 * Input naming a card, a type and a group; each string starts null, not empty.
 */
namespace Welletec.Plm.AppServer.WebApi.DTO.Card
{
    public class DelCardTypeUsergroupInputDto
    {
        public string CardName { get; set; } = null!;
        public string TypeName { get; set; } = null!;       
        public string GroupName { get; set; } = null!;        
    }
}
