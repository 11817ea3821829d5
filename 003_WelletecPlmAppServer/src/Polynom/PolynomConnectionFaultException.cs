namespace Welletec.Plm.AppServer.Polynom
{
   /// <summary>
   /// The MDM server could not be reached; the inner exception holds the cause.
   /// </summary>
   public class PolynomConnectionFaultException : Exception
   {
      private PolynomConnectionFaultException(Exception innerException)
         : base("Нет подключения к серверу ПОЛИНОМ:MDM", innerException)
      {
      }

      public static PolynomConnectionFaultException Create(Exception innerException) => new(innerException);
   }
}
