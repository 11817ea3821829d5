/*
 * Base for workflow audit records about attachments added to or removed from a process or stage.
 * Its context writes the process id and action, then any subclass attributes through
 * WriteItemContext, then an Objects element listing the changed objects.
 */
using System.Collections.Generic;
using System.Linq;
using System.Xml;
using Welletec.Plm.AppServer.Audit.Model.Common;
using Welletec.Plm.DbAccess;

namespace Welletec.Plm.AppServer.Audit.Model.WorkFlow
{
    internal abstract class AttachmentsChangeEvent : OperationalAccessEvent
    {
        #region Packet implementation

        protected abstract void WriteItemContext(XmlWriter w);

        #endregion

        #region Packet's properties

        public int Process { get; set; }

        public AddRemoveAccessType Action { get; set; }

        public List<int> Objects { get; } = new();

        #endregion

        #region Packet implementation

        protected AttachmentsChangeEvent(DbSession db)
            : base(db)
        {
        }

        protected override void WriteContext(XmlWriter w)
        {
            WriteAttribute(w, "processId", Process);
            WriteAttribute(w, "action", Action);
            WriteItemContext(w);

            // Keeps the updates whose version id is in Objects, one per id, so an object with no
            // recorded update is left out of the list.
            var updates = Updates.IntersectBy(Objects, version => version._VERSION_ID);

            w.WriteStartElement(nameof(Objects));

            foreach (var version in updates)
            {
                w.WriteStartElement("Object");
                WriteObjectId(w, version._VERSION_ID);
                w.WriteEndElement();
            }

            w.WriteEndElement();
        }

        #endregion

        #region Nested types

        internal abstract class ScopeBase<TEvent> : ContextCollector<TEvent>
            where TEvent : AttachmentsChangeEvent
        {
        }

        #endregion
    }
}
