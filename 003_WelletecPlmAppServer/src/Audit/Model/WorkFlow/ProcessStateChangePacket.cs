/*
 * Records a workflow process moving between BProcStates values under ProcessStateChange. It writes
 * the process id and old and new states from StateChangeEvent plus the shared access updates, with
 * no extra item attribute. Its Scope supplies a fresh packet to the collector.
 */
using Welletec.Plm.AppServer.WorkFlow;
using Welletec.Plm.DbAccess;
using System.Xml;

namespace Welletec.Plm.AppServer.Audit.Model.WorkFlow
{
    internal class ProcessStateChangePacket : StateChangeEvent<BProcStates>
    {
        #region Packet imnplementation

        protected override string ElementName => "ProcessStateChange";

        protected override void WriteItemContext(XmlWriter w)
        {
        }

        #endregion

        #region Constructors

        public ProcessStateChangePacket(DbSession db)
            : base(db)
        {
        }

        #endregion

        #region Nested types

        /// <summary>
        /// Помогает собрать контекст в ходе выполнения операции.
        /// </summary>
        internal class Scope : ContextCollector<ProcessStateChangePacket>
        {
            protected override ProcessStateChangePacket CreateContext()
            {
                return new ProcessStateChangePacket(Database);
            }
        }

        #endregion
    }
}
