using System.Net;

namespace Welletec.Plm.AppServer.Service.Authentication
{
    /// <summary>
    /// A failure of the single sign-on authentication; the error handler answers it with <see cref="StatusCode"/>.
    /// </summary>
    public class SSOAuthenticationException : Exception
    {
        public HttpStatusCode StatusCode { get; set; } = HttpStatusCode.InternalServerError;

        public SSOAuthenticationException(string message) : base(message)
        {
        }

        public SSOAuthenticationException(string message, Exception innerException) : base(message, innerException)
        {
        }
    }
}
