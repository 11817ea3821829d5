namespace Welletec.Plm.AppServer.Audit.Model
{
    /// <summary>
    /// Records the start of a checkout (Auditor.CreateCheckout, under the checkout tag).
    /// </summary>
    public class CreateCheckoutPacket : EntityAccessPacket
    {
        public CreateCheckoutPacket(string database, string user) : base(database, user) { }

        protected override string ElementName => "CreateCheckout";
    }
}
