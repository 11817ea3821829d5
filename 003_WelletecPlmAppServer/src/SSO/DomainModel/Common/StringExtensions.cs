namespace Welletec.Plm.AppServer.SSO.DomainModel.Common
{
   /// <summary> Values of the database rows compared by the SSO model. </summary>
   public static class StringExtensions
   {
      /// <summary> The value, "" for null; trimmed when trim is true. </summary>
      public static string GetValueOrEmpty(this string value, bool trim)
      {
         if (value is null)
            return string.Empty;
         return trim ? value.Trim() : value;
      }
   }
}
