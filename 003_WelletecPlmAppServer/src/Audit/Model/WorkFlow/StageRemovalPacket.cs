/*
 * Records the removal of a workflow stage under StageRemoval. RemovalEvent writes the process id
 * first, this class adds stageId, and the shared access updates follow. The nested Scope creates
 * the packet for the collector.
 */
using Welletec.Plm.DbAccess;
using System.Xml;

namespace Welletec.Plm.AppServer.Audit.Model.WorkFlow
{
    internal class StageRemovalPacket : RemovalEvent
    {
        #region Packet implementation

        protected override string ElementName => "StageRemoval";

        protected override void WriteItemContext(XmlWriter w)
        {
            // Called after processId is written, so stageId comes second.
            WriteAttribute(w, "stageId", Stage);
        }

        #endregion

        #region Packet's properties

        public int Stage { get; set; }

        #endregion

        #region Constructors

        public StageRemovalPacket(DbSession db)
            : base(db)
        {
        }

        #endregion

        #region Nested types

        /// <summary>
        /// Помогает собрать контекст в ходе выполнения операции.
        /// </summary>
        internal class Scope : ContextCollector<StageRemovalPacket>
        {
            protected override StageRemovalPacket CreateContext()
            {
                return new StageRemovalPacket(Database);
            }
        }

        #endregion
    }
}
