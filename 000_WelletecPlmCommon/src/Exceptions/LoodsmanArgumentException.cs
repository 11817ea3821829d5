namespace Welletec.Plm.Common.Exceptions;

/// <summary>
/// Thrown when an argument (for example a path) cannot be parsed or is not valid.
/// </summary>
public class LoodsmanArgumentException : Exception
{
   public LoodsmanArgumentException(string message) : base(message)
   {
   }
}
