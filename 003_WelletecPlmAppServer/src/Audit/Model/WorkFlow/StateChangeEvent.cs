/*
 * Generic base for workflow state changes, where TState is the state enum. Its context writes the
 * process id, the old and new states, and then any subclass item attributes.
 */
using Welletec.Plm.DbAccess;
using System;
using System.Xml;

namespace Welletec.Plm.AppServer.Audit.Model.WorkFlow
{
    internal abstract class StateChangeEvent<TState> : OperationalAccessEvent
        where TState : Enum
    {
        #region Packet implementation

        protected abstract void WriteItemContext(XmlWriter w);

        #endregion

        #region Packet's properties

        public int Process { get; set; }

        public TState State { get; set; }

        public TState NewState { get; set; }

        #endregion

        #region Constructors

        protected StateChangeEvent(DbSession db)
            : base(db)
        {
        }

        #endregion

        #region Packet implementation

        /// <summary>
        /// The subclass item attributes are written last, after newState.
        /// </summary>
        protected override void WriteContext(XmlWriter w)
        {
            WriteAttribute(w, "processId", Process);
            WriteAttribute(w, "oldState", State);
            WriteAttribute(w, "newState", NewState);
            WriteItemContext(w);
        }

        #endregion
    }
}
