using System.Globalization;

namespace Welletec.Plm.Common.Log;

/// <summary> Renders a value for a log attribute: invariant culture, dates in ISO form, bytes as hex. </summary>
public static class LogObjectConverter
{
   public static string ToString(object value)
   {
      return value switch
      {
         null => "null",
         DBNull => "DBNull",
         byte[] bytes => "0x" + HexEncoder.Encode(bytes),
         DateTime date => date.ToString("O", CultureInfo.InvariantCulture),
         IFormattable formattable => formattable.ToString(null, CultureInfo.InvariantCulture),
         _ => value.ToString(),
      };
   }
}
