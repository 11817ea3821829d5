using System;

namespace Welletec.Plm.AppServer.Service.SOAP
{
   /// <summary>
   /// Thrown by a contract method when the caller must sign in first; the SOAP endpoint answers it
   /// with an authentication challenge instead of a fault.
   /// </summary>
   public class AuthenticationRequiredException : Exception
   {
      public AuthenticationRequiredException(string message = null) : base(message)
      {
      }
   }
}
