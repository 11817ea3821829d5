/*
 * Base exception for report API errors that carries an HTTP status code. Its constructor rejects a
 * null, empty or whitespace message with ArgumentException, and ReportServiceApiException sets the
 * status to 400 Bad Request.
 */
using System.Net;

namespace Welletec.Plm.AppServer.Report.Infrastucture.Exceptions
{
    public abstract class ReportServiceApiExceptionBase : Exception
    {
        public abstract HttpStatusCode StatusCode { get; }

        protected ReportServiceApiExceptionBase(string message, Exception? innerException = null) : base(message, innerException)
        {
            if (string.IsNullOrWhiteSpace(message))
            {
                throw new ArgumentException("Текст сообщения не может быть пустым", nameof(message));
            }
        }
    }

    public class ReportServiceApiException : ReportServiceApiExceptionBase
    {
        public override HttpStatusCode StatusCode { get => HttpStatusCode.BadRequest; }

        public ReportServiceApiException(string message, Exception? innerException = null) : base(message, innerException)
        {

        }
    }
}
