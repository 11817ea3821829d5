/*
 * Names an object by type and product and gives its IsProject flag value.
 */
namespace Welletec.Plm.AppServer.WebApi.DTO.EditObject
{
    public class IsProjectInputDto
    {
        public string Type { get; set; }
        public string Product { get; set; }
        public bool IsProject { get; set; }
    }
}
