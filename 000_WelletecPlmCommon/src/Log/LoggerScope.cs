/*
 * Each scope is logged twice through Logger.LogPacket. The constructor makes it current, and
 * Logger.LogScope writes the opening "scope" element with its parameters. Dispose writes
 * "scopeEnd" with the elapsed milliseconds. The AsyncLocal current value forms a stack through
 * _parent.
 */
using System.Xml;

namespace Welletec.Plm.Common.Log;

/// <summary>
/// An open scope of the log: written as a "scope" packet on opening, and as its end with the time
/// it took on disposing. Scopes nest; Current is the innermost on this call's flow.
/// </summary>
public sealed class LoggerScope : IDisposable, ILogPacket
{
   private static readonly AsyncLocal<LoggerScope> _current = new();
   private readonly LoggerScope _parent;
   private readonly DateTime _started = DateTime.UtcNow;
   private bool _closed;

   internal LoggerScope(string source, ScopeParameters parameters, string operation)
   {
      Source = source;
      Parameters = parameters ?? new ScopeParameters();
      Operation = operation;
      // Pushes this scope: the previous current scope becomes the parent that Dispose restores.
      _parent = _current.Value;
      _current.Value = this;
   }

   public static LoggerScope Current => _current.Value;

   public string Source { get; }

   public string Operation { get; }

   public ScopeParameters Parameters { get; }

   public void Serialize(XmlWriter writer)
   {
      // The same method writes both packets; _closed picks the element name and whether ms or the
      // parameters follow.
      writer.WriteStartElement(_closed ? "scopeEnd" : "scope");
      writer.WriteAttributeString("source", Source);
      if (Operation != null)
         writer.WriteAttributeString("operation", Operation);
      var context = LogOperationContext.Current;
      if (context != null)
      {
         writer.WriteAttributeString("session", context.LogSessionId ?? string.Empty);
         writer.WriteAttributeString("user", context.UserName ?? string.Empty);
      }
      if (_closed)
         writer.WriteAttributeString("ms", ((long)(DateTime.UtcNow - _started).TotalMilliseconds).ToString());
      else
         foreach (var (name, value) in Parameters)
         {
            writer.WriteStartElement("param");
            writer.WriteAttributeString("name", name);
            writer.WriteAttributeString("value", LogObjectConverter.ToString(value));
            writer.WriteEndElement();
         }
      writer.WriteEndElement();
   }

   public void Dispose()
   {
      // A second Dispose does nothing, so the end is logged only once.
      if (_closed)
         return;
      // _closed is set before logging so that this packet serializes as scopeEnd.
      _closed = true;
      Logger.LogPacket(Tags.TraceScope, this);
      _current.Value = _parent;
   }
}
