/*
 * Records attachment changes on one workflow stage under StageAttachmentsChange. Its
 * WriteItemContext adds a stageId attribute between the base's process id and action and the
 * Objects list. Its Scope builds the packet for the attachments collector.
 */
using Welletec.Plm.DbAccess;
using System.Xml;

namespace Welletec.Plm.AppServer.Audit.Model.WorkFlow
{
    internal class StageAttachmentsChangePacket : AttachmentsChangeEvent
    {
        #region Packet implementation

        protected override string ElementName => "StageAttachmentsChange";

        protected override void WriteItemContext(XmlWriter w)
        {
            // Runs after processId and action have been written, so stageId follows them on the
            // same element.
            WriteAttribute(w, "stageId", Stage);
        }

        #endregion

        #region Packet's properties

        public int Stage { get; set; }

        #endregion

        #region Constructors

        public StageAttachmentsChangePacket(DbSession db)
            : base(db)
        {
        }

        #endregion

        #region Nested types

        /// <summary>
        /// Помогает собрать контекст в ходе выполнения операции.
        /// </summary>
        internal class Scope : ScopeBase<StageAttachmentsChangePacket>
        {
            protected override StageAttachmentsChangePacket CreateContext()
            {
                return new StageAttachmentsChangePacket(Database);
            }
        }

        #endregion
    }
}
