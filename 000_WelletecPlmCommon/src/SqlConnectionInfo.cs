namespace Welletec.Plm.Common;

/// <summary> A SQL Server database; Server is the data source ("host\instance" or "host,port"). </summary>
public class SqlConnectionInfo : DbConnectionInfo
{
   public SqlConnectionInfo(string server, string databaseName) : base(databaseName)
   {
      Server = server;
   }

   public string Server { get; }

   public override string ServerName => Server;

   public override DbServerType DbType => DbServerType.MsSql;
}
