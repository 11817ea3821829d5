/*
 * Input holding one Access value as a string, null until set.
 */
namespace Welletec.Plm.AppServer.WebApi.DTO.CheckOut
{
    public class SetAccessInputDto
    {
        public string Access { get; set; } = null!;
    }
}
