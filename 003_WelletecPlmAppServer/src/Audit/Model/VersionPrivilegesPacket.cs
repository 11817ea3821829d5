/*
 * Records one change to privileges on an object version as a VersionPrivileges element. Its
 * attributes give the change kind, the version's id, type, product and number, the subject and its
 * type, and the access level.
 */
using System.Xml;
using Welletec.Plm.AppServer.Audit.Model.Common;
using Welletec.Plm.AppServer.Metadata;

namespace Welletec.Plm.AppServer.Audit.Model
{
    public class VersionPrivilegesPacket : AuditPacket
    {
        public VersionPrivilegesPacket(string database, string user) : base(database, user)
        {
        }

        #region Packet's properties

        public AddRemoveModifyAccessType Access { set; get; }

        public VersionSpecification Version { get; set; }

        public string Subject { get; set; }
        public SubjectType SubjectType { get; set; }

        public int Level { get; set; }

        #endregion Packet's properties

        #region Packet implementation

        protected override string ElementName => "VersionPrivileges";

        /// <summary>
        /// Version is read with no null check, so it must be set before writing; the access,
        /// subject and level attribute names come from the lowercased property names.
        /// </summary>
        protected override void WriteBody(XmlWriter w)
        {
            WriteAttribute(w, nameof(Access).ToLower(), Access);
            WriteAttribute(w, "versionId", Version.Id);
            WriteAttribute(w, "type", Version.Type);
            WriteAttribute(w, "product", Version.Product);
            WriteAttribute(w, "version", Version.Version);
            WriteAttribute(w, nameof(Subject).ToLower(), Subject);
            WriteAttribute(w, "subjectType", SubjectType);
            WriteAttribute(w, nameof(Level).ToLower(), Level);
        }

        #endregion Packet implementation
    }
}
