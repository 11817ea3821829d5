namespace Welletec.Plm.AppServer.Contracts.CommonData
{
    public static class Constants
    {
        /// <summary>
        /// The XML namespace of the service contracts that name one; the others take the WCF default, which this equals.
        /// </summary>
        public const string NamespaceValue = "http://tempuri.org/";
    }
}
