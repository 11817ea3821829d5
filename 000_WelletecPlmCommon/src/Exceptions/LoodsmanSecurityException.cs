namespace Welletec.Plm.Common.Exceptions;

/// <summary>
/// Thrown when the user's privileges do not allow the action.
/// </summary>
public class LoodsmanSecurityException : Exception
{
   public LoodsmanSecurityException(string message) : base(message)
   {
   }
}
