/*
 * Records the creation of a user replacement under CreateUserReplacement. After the shared
 * attributes and errors from the base class, it adds a DelegatedObjects element with one Object
 * child per delegated version, giving its id, type, product and version.
 */
using System.Collections.Generic;
using System.Xml;
using Welletec.Plm.Common.Extensions;
using Welletec.Plm.AppServer.Audit.Model.Common;

namespace Welletec.Plm.AppServer.Audit.Model
{
    public class UserReplacemntCreationPacket : UserReplacementPacket
    {
        protected override string ElementName => "CreateUserReplacement";

        public ICollection<VersionSpecification> DelegatedObjects { get; set; }

        public UserReplacemntCreationPacket(string database, string user) : base(database, user)
        {
        }

        protected override void WriteBodyImpl(XmlWriter w)
        {
            // When IsNullOrEmpty reports no delegated objects, the whole DelegatedObjects element
            // is left out.
            if (DelegatedObjects.IsNullOrEmpty())
            {
                return;
            }

            w.WriteStartElement("DelegatedObjects");

            foreach (VersionSpecification o in DelegatedObjects)
            {
                w.WriteStartElement("Object");

                WriteAttribute(w, "versionId", o.Id);
                WriteAttribute(w, "type", o.Type);
                WriteAttribute(w, "product", o.Product);
                WriteAttribute(w, "version", o.Version);

                w.WriteEndElement();
            }

            w.WriteEndElement();
        }
    }
}
