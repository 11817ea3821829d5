using System.Xml;

namespace Welletec.Plm.Common.Log;

/// <summary> A structured log record that writes itself as one XML element. </summary>
public interface ILogPacket
{
   void Serialize(XmlWriter writer);
}
