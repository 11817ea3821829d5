namespace Welletec.Plm.Common;

/// <summary> Where a database lives: the server, the database name and the kind of server. </summary>
public abstract class DbConnectionInfo
{
   protected DbConnectionInfo(string databaseName)
   {
      DatabaseName = databaseName;
   }

   public abstract string ServerName { get; }

   public string DatabaseName { get; }

   public abstract DbServerType DbType { get; }
}
