/*
 * Mutable input for NoteNotifyGenerator. The caller fills in the note, texts, object link and
 * Recipients, and GetNotify overwrites DbName, Sender and NoteLink from its data provider before
 * rendering.
 */
using System.Collections.Generic;

namespace Welletec.Plm.AppServer.Notification
{
    class NoteNotifyGeneratorSettings
    {
        public string DbName { get; set; }
        public DtoPROC_GetNote DbNote { get; set; }

        public string Header { get; set; }
        public string Topic { get; set; }

        public string NoteLink { get; set; }
        public UserInfo Sender { get; set; }
        public string Message { get; set; }
        public string ObjectName { get; set; }
        public string NoteObjectLink { get; set; }

        public List<UserInfo> Recipients { get; set; }
    }
}
