using System;
using System.Net;
using System.ServiceModel;
using System.ServiceModel.Channels;
using Welletec.Plm.AppServer.Common;
using Welletec.Plm.AppServer.Service.SOAP;

namespace AppServer.Service.SOAP
{
   /// <summary>
   /// Turns an exception of a SOAP call into a SOAP 1.2 fault message. The server's own errors
   /// (PdmException) carry their code as the subcode; the HTTP status is 500.
   /// </summary>
   public class AppServerFaultProvider
   {
      public const string FaultNamespace = "http://welletec.ru";
      public const string FaultAction = "http://www.w3.org/2005/08/addressing/soap/fault";

      public Message ProvideFault(Exception exception, MessageVersion messageVersion, OperationDescription operation)
      {
         var fault = exception as FaultException ?? new FaultException(
            new FaultReason(exception?.Message ?? string.Empty),
            new FaultCode("Receiver", exception is PdmException pdm
               ? new FaultCode(pdm.ErrorCode.ToString(), FaultNamespace)
               : new FaultCode(exception?.GetType().Name ?? nameof(Exception), FaultNamespace)),
            null);
         var message = Message.CreateMessage(messageVersion, FaultAction, new Soap12FaultBodyWriter(fault));
         message.Properties[HttpResponseMessageProperty.Name] =
            new HttpResponseMessageProperty { StatusCode = HttpStatusCode.InternalServerError };
         return message;
      }
   }
}
