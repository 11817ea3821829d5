/*
 * Exception type for web API errors, with the three standard constructors that pass a message and
 * an inner exception to Exception.
 */
namespace Welletec.Plm.AppServer.WebApi.Exceptions;

public class WebApiException : Exception
{
    public WebApiException()
    {
        // Пустой конструктор
    }

    public WebApiException(string message)
        : base(message)
    {
        // Пустой конструктор
    }

    public WebApiException(string message, Exception inner)
        : base(message, inner)
    {
        // Пустой конструктор
    }
}
