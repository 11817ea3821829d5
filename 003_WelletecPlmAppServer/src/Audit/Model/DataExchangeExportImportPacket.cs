/*
 * Writes an audit packet for a data-exchange export or import as XML under the DataExchange root
 * element: the base body adds package and guid attributes, this class adds a type attribute, then
 * one Object child per version specification.
 */
using System.Xml;

namespace Welletec.Plm.AppServer.Audit.Model
{
    public class DataExchangeExportImportPacket : DataExchangePacket
    {
        public DataExchangeExportImportPacket(string database, string user)
            : base(database, user)
        {
        }

        /// <summary>
        /// Тип пакета DataExchangeImportExportPacketType 
        /// </summary>
        public DataExchangeImportExportPacketType Type { get; set; }

        /// <summary>
        /// Описатели версий объекта. Проставляется при выгрузке одного объекта.
        /// </summary>
        public Common.VersionSpecification[] Versions { get; set; }

        /// <summary>
        /// Имя корневого элемента
        /// </summary>
        protected override string ElementName => "DataExchange";

        protected override void WriteBody(XmlWriter w)
        {
            base.WriteBody(w);
            // Attributes must come before the Object children, since XmlWriter cannot add
            // attributes to an element once child content has started.
            WriteAttribute(w, "type", Type);
            if (Versions != null)
            {
                foreach (var i in Versions)
                {
                    w.WriteWhitespace(System.Environment.NewLine);
                    w.WriteStartElement("Object");
                    WriteVersionSpecification(w, i);
                    w.WriteEndElement();
                }
            }
        }
    }
}
