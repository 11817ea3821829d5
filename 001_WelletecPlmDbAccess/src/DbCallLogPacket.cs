/*
 * Holds one SQL call's script name, connection details, duration, error and parameters, and writes
 * them as a DbCall XML element with one Param child per parameter.
 */
using System.Xml;
using Welletec.Plm.Common.Log;

namespace Welletec.Plm.DbAccess;

/// <summary> Содержит информацию о вызове SQL-скрипта. </summary>
public class DbCallLogPacket : ILogPacket
{
    public string? Server { get; set; }

    public string? Database { get; set; }

    public string? Username { get; set; }

    public string? ScriptName { get; set; }

    public string? ErrorMessage { get; set; }

    public TimeSpan Duration { get; set; }

    public QueryParameters? Parameters { get; set; }

    /// <inheritdoc />
    public void Serialize(XmlWriter writer)
    {
        writer.WriteStartElement("DbCall");
        writer.WriteAttributeString("script", ScriptName);
        writer.WriteAttributeString("user", Username);
        writer.WriteAttributeString("dbName", Database);
        writer.WriteAttributeString("server", Server);

        // Milliseconds with two decimals, e.g. 12.345 ms becomes "12.35".
        writer.WriteAttributeString("duration", Duration.TotalMilliseconds.ToString("F2"));
        // The errMsg attribute appears only for failed calls.
        if (!string.IsNullOrEmpty(ErrorMessage))
        {
            writer.WriteAttributeString("errMsg", ErrorMessage);
        }

        // Parameters must be assigned before serializing; a null collection fails here.
        foreach (var p in Parameters!)
        {
            writer.WriteStartElement("Param");
            writer.WriteAttributeString("type", p.Direction.ToString());
            writer.WriteAttributeString("name", p.ParameterName);
            writer.WriteAttributeString("value", LogObjectConverter.ToString(p.Value));
            writer.WriteEndElement();
        }

        writer.WriteEndElement();
    }
}
