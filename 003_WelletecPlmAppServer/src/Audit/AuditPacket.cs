/*
 * Audit records that each capture the database, the user and the current operation name when
 * constructed, then write themselves as one XML element. The element name comes from a subclass,
 * followed by the db, user and operation attributes and then whatever the subclass adds in
 * WriteBody. Static helpers give subclasses one consistent text form for enums, booleans,
 * integers, dates and version specifications.
 */
namespace Welletec.Plm.AppServer.Audit
{
    using Welletec.Plm.AppServer.Audit.Model.Common;
    using Welletec.Plm.Common.Log;
    using System;
    using System.Text;
    using System.Xml;

    public abstract class AuditPacket : ILogPacket
    {
        /// <summary>
        /// Operation is read from LogOperationContext.Current at construction, so a packet must be
        /// built while the operation's context is current. Contract "Docs" with name "Open" gives
        /// "Docs.Open", a null contract gives just the name, and no current context gives null.
        /// </summary>
        public AuditPacket(string database, string user)
        {
            Database = database ?? throw new ArgumentNullException(nameof(database));
            User = user ?? throw new ArgumentNullException(nameof(user));
            var contract = LogOperationContext.Current?.OperationContract;
            var operationName = LogOperationContext.Current?.OperationName;
            Operation = contract != null ? contract + "." + operationName : operationName;
        }

        public string Database { get; }

        public string User { get; }
        
        public string Operation { get; }

        protected abstract string ElementName { get; }

        public void Serialize(XmlWriter writer)
        {
            writer.WriteStartElement(ElementName);
            writer.WriteAttributeString("db", Database);
            writer.WriteAttributeString("user", User);
            writer.WriteAttributeString("operation", Operation);
            // WriteBody runs after the three common attributes and before the element closes, so a
            // subclass can still add attributes there before writing any child content.
            WriteBody(writer);
            writer.WriteEndElement();
        }

        protected virtual void WriteBody(XmlWriter w)
        {
        }

        /// <summary>
        /// The enum's text with only its first character lowercased, so a member named ReadOnly is
        /// written as "readOnly".
        /// </summary>
        protected static void WriteAttribute<T>(XmlWriter w, string name, T value) where T : Enum
        {
            var sb = new StringBuilder(value.ToString());
            sb[0] = char.ToLower(sb[0]);
            w.WriteAttributeString(name, sb.ToString());
        }

        protected static void WriteAttribute(XmlWriter w, string name, string value)
        {
            w.WriteAttributeString(name, value);
        }

        protected static void WriteAttribute(XmlWriter w, string name, bool value)
        {
            w.WriteAttributeString(name, value ? "true" : "false");
        }

        protected static void WriteAttribute(XmlWriter w, string name, int value)
        {
            w.WriteAttributeString(name, value.ToString());
        }

        /// <summary>
        /// Whole seconds plus the UTC offset, with any fractional part dropped, unlike the
        /// round-trip "O" form used by WriteTimestampAttribute.
        /// </summary>
        protected static void WriteDateAttribute(XmlWriter w, string name, DateTime value)
        {
            w.WriteAttributeString(name, value.ToString("yyyy'-'MM'-'dd'T'HH':'mm':'sszzz"));
        }

        protected static void WriteTimestampAttribute(XmlWriter w, string name, DateTime value)
        {
            w.WriteAttributeString(name, value.ToString("O"));
        }

        protected static void WriteVersionSpecification(XmlWriter w, VersionSpecification v)
        {
            WriteObjectId(w, v.Id);
            WriteAttribute(w, "type", v.Type);
            WriteAttribute(w, "product", v.Product);
            WriteAttribute(w, "version", v.Version);
        }

        /// <summary>
        /// Object ids are always written under the attribute name "versionId".
        /// </summary>
        protected static void WriteObjectId(XmlWriter w, int id)
        {
            WriteAttribute(w, "versionId", id);
        }
    }
}
