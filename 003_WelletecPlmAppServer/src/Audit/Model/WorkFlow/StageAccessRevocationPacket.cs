/*
 * Audit record written under StageAccessRevocation. Its context is empty, so the element carries
 * only the Updates section with the permissions, attachments and processes that its nested Scope
 * collected from the database.
 */
using Welletec.Plm.DbAccess;
using System.Xml;

namespace Welletec.Plm.AppServer.Audit.Model.WorkFlow
{
    internal class StageAccessRevocationPacket : OperationalAccessEvent
    {
        #region Packet implementation

        protected override string ElementName => "StageAccessRevocation";

        protected override void WriteContext(XmlWriter w)
        {
        }

        #endregion

        #region Constructors

        public StageAccessRevocationPacket(DbSession db)
            : base(db)
        {
        }

        #endregion

        #region Nested types

        /// <summary>
        /// Помогает собрать контекст в ходе выполнения операции.
        /// </summary>
        internal class Scope : ContextCollector<StageAccessRevocationPacket>
        {
            protected override StageAccessRevocationPacket CreateContext()
            {
                return new StageAccessRevocationPacket(Database);
            }
        }

        #endregion
    }
}
