namespace Welletec.Plm.Common.Exceptions;

/// <summary>
/// Thrown when a requested object (version, folder, file) does not exist.
/// </summary>
public class LoodsmanNotFoundException : Exception
{
   public LoodsmanNotFoundException(string message) : base(message)
   {
   }
}
