namespace Welletec.Plm.AppServer.Audit.Model
{
    /// <summary>
    /// Records the end of a package export (Auditor.DataExchangeEnd): the package name and guid only.
    /// </summary>
    public class DataExchangeEndExportPacket : DataExchangePacket
    {
        public DataExchangeEndExportPacket(string database, string user)
            : base(database, user)
        {
        }

        protected override string ElementName => "DataExchangeEndExport";
    }
}
