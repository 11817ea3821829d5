namespace Welletec.Plm.AppServer.Audit.Model
{
    /// <summary>
    /// Records an access to an abstract link (Auditor.AbsLinkAccess, under the object tag).
    /// </summary>
    public class AbsLinkPacket : EntityAccessPacket
    {
        public AbsLinkPacket(string database, string user) : base(database, user) { }

        protected override string ElementName => "AbsLinkAccess";
    }
}
