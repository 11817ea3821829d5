/*
 * Wraps one database name from the comma-separated list for output.
 */
namespace Welletec.Plm.AppServer.WebApi.Controllers.Auth.Dto
{
    public class DatabaseOutputDto
    {
        public string name { get; set; }
        public DatabaseOutputDto(string name)
        {
            this.name = name;
        }
    }
}
