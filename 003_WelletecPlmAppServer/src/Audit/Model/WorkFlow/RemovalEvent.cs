/*
 * Base for workflow removal records. Its context writes the process id, then lets the subclass add
 * item attributes, as the stage variant does with stageId, before the shared access updates
 * follow.
 */
using Welletec.Plm.DbAccess;
using System.Xml;

namespace Welletec.Plm.AppServer.Audit.Model.WorkFlow
{
    internal abstract class RemovalEvent : OperationalAccessEvent
    {
        #region Packet implementation

        protected abstract void WriteItemContext(XmlWriter w);

        #endregion

        #region Packet's properties

        public int Process { get; set; }

        #endregion

        #region Constructors

        protected RemovalEvent(DbSession db)
            : base(db)
        {
        }

        #endregion

        #region Packet implementation

        protected override void WriteContext(XmlWriter w)
        {
            WriteAttribute(w, "processId", Process);
            WriteItemContext(w);
        }

        #endregion
    }
}
