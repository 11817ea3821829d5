using Welletec.Plm.AppServer.MainSystem;

namespace Welletec.Plm.AppServer.Audit.Model
{
    /// <summary>
    /// Records a change of access subjects (users detached from the SSO service, Auditor.DetachFromSSO, under
    /// the rights tag).
    /// </summary>
    internal class ChangeSubjectsPacket : AuditPacket
    {
        public ChangeSubjectsPacket(string database, string user) : base(database, user) { }

        protected override string ElementName => "ChangeSubjects";

        /// <summary> Writes one packet for the detaching when confirmed; Cache is the metadata the caller works with. </summary>
        internal class Scope : Auditor.EventScope
        {
            private ChangeSubjectsPacket _packet;

            public MetaCacheSystem Cache { get; set; }

            protected override void OnCreate() => _packet = new ChangeSubjectsPacket(Database.DatabaseName, Database.UserCredential.Username);

            protected override void OnCancel() { }

            protected override void ResolveInitialState() { }

            protected override void ResolveModifiedState() { }

            protected override AuditPacket GetEvent() => _packet;
        }
    }
}
