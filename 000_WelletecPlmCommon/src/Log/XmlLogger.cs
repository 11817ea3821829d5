/*
 * Wraps each packet in a record element with time, session, operation number and tag, then hands
 * the finished line to a RollingFileAppender. The TagFilter decides for each tag before anything
 * is built.
 */
using System.Diagnostics;
using System.Text;
using System.Xml;

namespace Welletec.Plm.Common.Log;

/// <summary>
/// Writes log packets of the tags its filter lets through, one XML element a line:
/// &lt;record time session operation tag&gt;packet&lt;/record&gt;. On creation it writes a Startup record.
/// </summary>
public sealed class XmlLogger : IDisposable
{
   private readonly RollingFileAppender _appender;
   private readonly TagFilter _filter;

   public XmlLogger(RollingFileAppender appender, TagFilter filter)
   {
      _appender = appender;
      _filter = filter;
      // The startup record passes the same filter as any other tag, so a filter that excludes
      // "Startup" skips it; it carries no session and operation 0.
      LogPacket(DateTime.Now, null, 0, Tags.Startup.ToString(), new StartupPacket());
   }

   public bool IsEnabled(Tag tag) => _filter.IsEnabled(tag);

   public void LogPacket(DateTime time, string session, int operationId, Tag tag, ILogPacket packet)
   {
      if (!IsEnabled(tag))
         return;

      var sb = new StringBuilder();
      // Fragment conformance lets a bare element be written without an XML declaration, and no
      // indentation is added between elements.
      using (var writer = XmlWriter.Create(sb, new XmlWriterSettings { OmitXmlDeclaration = true, ConformanceLevel = ConformanceLevel.Fragment }))
      {
         writer.WriteStartElement("record");
         writer.WriteAttributeString("time", time.ToString("O"));
         if (session != null)
            writer.WriteAttributeString("session", session);
         writer.WriteAttributeString("operation", operationId.ToString());
         writer.WriteAttributeString("tag", tag.Name);
         packet.Serialize(writer);
         writer.WriteEndElement();
      }

      _appender.AppendLine(sb.ToString());
   }

   public void Dispose() => _appender.Dispose();

   private sealed class StartupPacket : ILogPacket
   {
      public void Serialize(XmlWriter writer)
      {
         // The Process handle is disposed after the element is written.
         using var process = Process.GetCurrentProcess();
         writer.WriteStartElement("startup");
         writer.WriteAttributeString("process", process.ProcessName);
         writer.WriteAttributeString("pid", process.Id.ToString());
         writer.WriteEndElement();
      }
   }
}
