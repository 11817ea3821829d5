/*
 * Records attachment changes on a whole process under ProcessAttachmentsChange. It adds no
 * attributes beyond the process id, action and object list written by its base, and its nested
 * Scope creates the packet for the attachments collector.
 */
using Welletec.Plm.DbAccess;
using System.Xml;

namespace Welletec.Plm.AppServer.Audit.Model.WorkFlow
{
    internal class ProcessAttachmentsChangePacket : AttachmentsChangeEvent
    {
        #region Packet implementation

        protected override string ElementName => "ProcessAttachmentsChange";

        protected override void WriteItemContext(XmlWriter w)
        {
        }

        #endregion

        #region Constructors

        public ProcessAttachmentsChangePacket(DbSession db)
            : base(db)
        {
        }

        #endregion

        #region Nested types

        /// <summary>
        /// Помогает собрать контекст в ходе выполнения операции.
        /// </summary>
        internal class Scope : ScopeBase<ProcessAttachmentsChangePacket>
        {
            protected override ProcessAttachmentsChangePacket CreateContext()
            {
                return new ProcessAttachmentsChangePacket(Database);
            }
        }

        #endregion
    }
}
