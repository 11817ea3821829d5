/*
 * Names an attribute and its integer type, as listed among an object result's not-compared
 * attributes.
 */
using System.Xml.Serialization;
using Welletec.Plm.AppServer.MainSystem.Compared.Model;

namespace Welletec.Plm.AppServer.MainSystem.Compared.CompareResult
{
    public class ResultAttribute
    {
        [XmlAttribute]
        public string Name { get; set; }

        [XmlAttribute]
        public int Type { get; set; }
    }
}
