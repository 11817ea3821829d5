/*
 * Log packet for one database call, written as a single DbCall element. It carries the script,
 * user, database and server, plus the duration in milliseconds with two decimals. The errMsg
 * attribute is written only when a message is present, and each query parameter becomes a Param
 * child.
 */
using System;
using System.Xml;
using Welletec.Plm.Common.Log;

namespace Welletec.Plm.DbAccess;

public class DbCallLogPacket : ILogPacket
{
    public string Server { get; set; }
    public string Database { get; set; }
    public string Username { get; set; }
    public string ScriptName { get; set; }
    public string ErrorMessage { get; set; }
    public TimeSpan Duration { get; set; }
    public QueryParameters Parameters { get; set; }

    public void Serialize(XmlWriter writer)
    {
        writer.WriteStartElement("DbCall");
        writer.WriteAttributeString("script", ScriptName);
        writer.WriteAttributeString("user", Username);
        writer.WriteAttributeString("dbName", Database);
        writer.WriteAttributeString("server", Server);
        writer.WriteAttributeString("duration", Duration.TotalMilliseconds.ToString("F2"));
        if (!string.IsNullOrEmpty(ErrorMessage)) writer.WriteAttributeString("errMsg", ErrorMessage);

        // Parameters must be set; a foreach over null throws NullReferenceException.
        foreach (var item in Parameters)
        {
            writer.WriteStartElement("Param");
            writer.WriteAttributeString("type", item.Direction.ToString());
            writer.WriteAttributeString("name", item.ParameterName);
            // Values go through LogObjectConverter, so the log shows its text form rather than
            // ToString.
            writer.WriteAttributeString("value", LogObjectConverter.ToString(item.Value));
            writer.WriteEndElement();
        }
        writer.WriteEndElement();
    }
}
