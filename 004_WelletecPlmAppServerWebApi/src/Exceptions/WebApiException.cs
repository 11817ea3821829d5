/*
 * General Web API exception with the three standard constructors: none, message, and message with
 * inner exception.
 */
namespace Welletec.Plm.AppServer.WebApi.Exceptions;

public class WebApiException : Exception
{
    public WebApiException()
    {
    }

    public WebApiException(string message) : base(message)
    {
    }

    public WebApiException(string message, Exception inner) : base(message, inner)
    {
    }
}
