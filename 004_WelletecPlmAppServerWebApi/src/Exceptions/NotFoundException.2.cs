/*
 * Exception whose statusCode property always reports HTTP 404 Not Found.
 */
using System.Net;

namespace Welletec.Plm.AppServer.WebApi.Exceptions;

public class NotFoundException : Exception
{
    public HttpStatusCode statusCode => HttpStatusCode.NotFound;

    public NotFoundException(string message)
        : base(message)
    {
    }
}
