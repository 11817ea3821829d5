namespace Welletec.Plm.Common.Extensions;

public static class StringExtensions
{
   public static bool EqualsIgnoreCase(this string value, string other)
   {
      return string.Equals(value, other, StringComparison.OrdinalIgnoreCase);
   }

   /// <summary> The lines of the text, split at \r\n, \n or \r, without the line ends. </summary>
   public static IEnumerable<string> EnumerateLines(this string text)
   {
      using var reader = new StringReader(text ?? "");
      string line;
      while ((line = reader.ReadLine()) != null)
      {
         yield return line;
      }
   }
}
