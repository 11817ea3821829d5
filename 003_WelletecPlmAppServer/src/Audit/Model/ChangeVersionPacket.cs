namespace Welletec.Plm.AppServer.Audit.Model
{
    /// <summary>
    /// Records a version management operation (Auditor.ManagementVersion, under the change-version tag).
    /// </summary>
    public class ChangeVersionPacket : EntityAccessPacket
    {
        public ChangeVersionPacket(string database, string user) : base(database, user) { }

        protected override string ElementName => "ChangeVersion";
    }
}
