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

   /// <summary> Opens a scope that tags the entries written inside it; dispose it to close. </summary>
   public static IDisposable LogScope(string source, ScopeParameters parameters, string operation = null)
   {
      var scope = new LoggerScope(source, parameters, operation);
      LogPacket(Tags.TraceScope, scope);
      return scope;
   }

   public static void LogText(Tags tag, string title, string text)
   {
      LogPacket(tag, new TextPacket("text", title, text));
   }

   /// <summary> Always true, so that it can log in an exception filter (catch ... when (Logger.LogException(e))). </summary>
   public static bool LogException(Exception exception)
   {
      if (exception != null)
         LogPacket(Tags.Error, new TextPacket("exception", exception.GetType().FullName, exception.ToString()));
      return true;
   }

   private sealed class TextPacket(string element, string title, string text) : ILogPacket
   {
      public void Serialize(XmlWriter writer)
      {
         writer.WriteStartElement(element);
         writer.WriteAttributeString("title", title ?? string.Empty);
         var scope = LoggerScope.Current;
         if (scope != null)
            writer.WriteAttributeString("scope", scope.Source);
         var context = LogOperationContext.Current;
         if (context?.LogSessionId != null)
            writer.WriteAttributeString("session", context.LogSessionId);
         writer.WriteString(text ?? string.Empty);
         writer.WriteEndElement();
      }
   }
}
