/*
 * Records the replacement of a workflow process's main object under MainObjectChange. It writes
 * the process id, the previous object id only when one is set, and the new object id. The nested
 * Scope creates the packet when its collector is created.
 */
using System.Xml;
using Welletec.Plm.AppServer.Audit.Model.Common;
using Welletec.Plm.DbAccess;

namespace Welletec.Plm.AppServer.Audit.Model.WorkFlow
{
    internal class MainObjectChangePacket : OperationalAccessEvent
    {
        #region Packet imnplementation

        protected override string ElementName => "MainObjectChange";

        #endregion

        #region Packet's properties

        public int Process { get; set; }

        public int? OldObject { get; set; }

        public int NewObject { get; set; }

        #endregion

        #region Constructors

        public MainObjectChangePacket(DbSession db)
            : base(db)
        {
        }

        #endregion

        #region Packet implementation

        protected override void WriteContext(XmlWriter w)
        {
            WriteAttribute(w, "processId", Process);
            // When OldObject is null, the oldObjectId attribute is left out rather than written
            // empty.
            if (OldObject.HasValue)
            {
                WriteAttribute(w, "oldObjectId", OldObject.Value);
            }
            WriteAttribute(w, "newObjectId", NewObject);
        }

        /// <summary>
        /// Помогает собрать контекст в ходе выполнения операции.
        /// </summary>
        internal class Scope : ContextCollector<MainObjectChangePacket>
        {
            protected override MainObjectChangePacket CreateContext()
            {
                return new MainObjectChangePacket(Database);
            }
        }

        #endregion
    }
}
