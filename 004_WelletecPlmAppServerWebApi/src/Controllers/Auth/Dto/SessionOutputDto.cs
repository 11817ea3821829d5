/*
 * Login response with the session id, the database name and the id of the connected user.
 */
namespace Welletec.Plm.AppServer.WebApi.Controllers.Auth.Dto
{
    public class SessionOutputDto
    {
        public string SessionId { get; set; }
        public string DbName { get; set; }
        public int UserId { get; set; }
        public int? CheckoutId { get; set; }
        public bool IsEditable { get; set; }
    }
}
