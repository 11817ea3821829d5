namespace Welletec.Plm.AppServer.Audit.Model
{
    /// <summary>
    /// Records a checkout cancelled without saving (Auditor.CancelCheckout, under the checkout tag).
    /// </summary>
    public class CancelCheckoutPacket : EntityAccessPacket
    {
        public CancelCheckoutPacket(string database, string user) : base(database, user) { }

        protected override string ElementName => "CancelCheckout";
    }
}
