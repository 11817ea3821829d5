/*
 * Records a change of a workflow stage's executor under StageExecutorChange. It writes the process
 * and stage ids and the old and new executor names, followed by the shared access updates gathered
 * by its nested Scope.
 */
using Welletec.Plm.DbAccess;
using System.Xml;

namespace Welletec.Plm.AppServer.Audit.Model.WorkFlow
{
    internal class StageExecutorChangePacket : OperationalAccessEvent
    {
        #region Packet implementation

        protected override string ElementName => "StageExecutorChange";

        #endregion

        #region Packet's properties

        public int Process { get; set; }

        public int Stage { get; set; }

        public string Executor { get; set; }

        public string NewExecutor { get; set; }

        #endregion

        #region Constructors

        public StageExecutorChangePacket(DbSession db)
            : base(db)
        {
        }

        #endregion

        #region Packet implementation

        protected override void WriteContext(XmlWriter w)
        {
            WriteAttribute(w, "processId", Process);
            WriteAttribute(w, "stageId", Stage);
            // Each executor attribute is written only when its name is non-empty; for example, an
            // empty Executor with a set NewExecutor yields only newExecutor.
            if (!string.IsNullOrEmpty(Executor))
            {
                WriteAttribute(w, "executor", Executor);
            }
            if (!string.IsNullOrEmpty(NewExecutor))
            {
                WriteAttribute(w, "newExecutor", NewExecutor);
            }
        }

        #endregion

        #region Nested types

        /// <summary>
        /// Помогает собрать контекст в ходе выполнения операции.
        /// </summary>
        internal class Scope : ContextCollector<StageExecutorChangePacket>
        {
            protected override StageExecutorChangePacket CreateContext()
            {
                return new StageExecutorChangePacket(Database);
            }
        }

        #endregion
    }
}
