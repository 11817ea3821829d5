/*
 * Records a workflow stage moving between StageStatesCodes values under StageStateChange.
 * StateChangeEvent writes the process id and old and new states, this class appends stageId, and
 * the shared access updates follow. Its Scope creates the packet.
 */
using Welletec.Plm.AppServer.WorkFlow;
using Welletec.Plm.DbAccess;
using System.Xml;

namespace Welletec.Plm.AppServer.Audit.Model.WorkFlow
{
    internal class StageStateChangePacket : StateChangeEvent<StageStatesCodes>
    {
        #region Packet implementation

        protected override string ElementName => "StageStateChange";

        #endregion

        #region Packet's properties

        public int Stage { get; set; }

        #endregion

        #region Constructors

        public StageStateChangePacket(DbSession db)
            : base(db)
        {
        }

        #endregion

        #region Packet implementation

        protected override void WriteItemContext(XmlWriter w)
        {
            // Runs after both state attributes, so stageId comes last in the context.
            WriteAttribute(w, "stageId", Stage);
        }

        #endregion

        #region Nested types

        /// <summary>
        /// Помогает собрать контекст в ходе выполнения операции.
        /// </summary>
        internal class Scope : ContextCollector<StageStateChangePacket>
        {
            protected override StageStateChangePacket CreateContext()
            {
                return new StageStateChangePacket(Database);
            }
        }

        #endregion
    }
}
