using System.Xml;

namespace Welletec.Plm.AppServer.Audit.Model
{
    public abstract class DataExchangePacket : AuditPacket
    {
        public DataExchangePacket(string database, string user)
            : base(database, user)
        {
        }

        /// <summary>
        /// Наименоване пакета
        /// </summary>
        public string PackageName { get; set; }

        /// <summary>
        /// Глобальный уникальный идентификатор пакета. Устанавливается при экспорте всего балка - если не пакет, а часть балка - то пустой.
        /// </summary>
        public string Guid { get; set; }

        /// <summary>
        /// Attributes only: derived packets call this first, before they write their own attributes
        /// or child elements.
        /// </summary>
        protected override void WriteBody(XmlWriter w)
        {
            WriteAttribute(w, "package", PackageName);
            // Empty for a part of a bulk export.
            WriteAttribute(w, "guid", Guid);
        }
    }
}
