using System.Diagnostics;
using System.Text;
using System.Xml;

namespace Welletec.Plm.Common.Log;

/// <summary>
/// Writes log packets of the enabled tags as XML lines to the System.Diagnostics.Trace listeners.
/// Nothing is enabled until EnabledTags is set.
/// </summary>
public static class Logger
{
   public static Tags EnabledTags { get; set; }

   public static bool IsEnabled(Tags tag) => (EnabledTags & tag) != 0;

   public static void LogPacket(Tags tag, ILogPacket packet)
   {
      if (!IsEnabled(tag))
         return;

      var sb = new StringBuilder();
      using (var writer = XmlWriter.Create(sb, new XmlWriterSettings { OmitXmlDeclaration = true, ConformanceLevel = ConformanceLevel.Fragment }))
      {
         packet.Serialize(writer);
      }

      Trace.WriteLine(sb.ToString(), tag.ToString());
   }
}
