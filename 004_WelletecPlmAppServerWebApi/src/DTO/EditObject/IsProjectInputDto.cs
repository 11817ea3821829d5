/*
 * Identifies an object by type and product and carries an IsProject flag.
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
