/*
 * Records the removal of a workflow process under ProcessRemoval. It carries only the process id
 * from RemovalEvent plus the shared access updates, since WriteItemContext adds nothing. The
 * nested Scope creates the packet when its collector is created.
 */
using Welletec.Plm.DbAccess;
using System.Xml;

namespace Welletec.Plm.AppServer.Audit.Model.WorkFlow
{
    internal class ProcessRemovalPacket : RemovalEvent
    {
        #region Packet implementation

        protected override string ElementName => "ProcessRemoval";

        protected override void WriteItemContext(XmlWriter w)
        {
        }

        #endregion

        #region Constructors

        public ProcessRemovalPacket(DbSession db)
            : base(db)
        {
        }

        #endregion

        #region Nested types

        /// <summary>
        /// Помогает собрать контекст в ходе выполнения операции.
        /// </summary>
        internal class Scope : ContextCollector<ProcessRemovalPacket>
        {
            protected override ProcessRemovalPacket CreateContext()
            {
                return new ProcessRemovalPacket(Database);
            }
        }

        #endregion
    }
}
