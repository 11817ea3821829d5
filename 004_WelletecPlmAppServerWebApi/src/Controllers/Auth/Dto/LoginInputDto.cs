/*
 * Login request body: a blank username and password together can trigger a scheme challenge.
 */
namespace Welletec.Plm.AppServer.WebApi.Controllers.Auth.Dto
{
    public class LoginInputDto
    {
        public string dbName { get; set; }
        public string username { get; set; }
        public string password { get; set; }
        public bool? rememberMe { get; set; }
    }
}
