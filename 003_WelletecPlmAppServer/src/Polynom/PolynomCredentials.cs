namespace Welletec.Plm.AppServer.Polynom
{
   /// <summary>
   /// How a database's MDM server is reached under its configured login. Sessions with the same connection
   /// string for the same database share a ConnectionKey.
   /// </summary>
   public class PolynomCredentials
   {
      public string LoodsmanDatabaseName { get; set; }

      public string ConnectionString { get; set; }

      public bool IsWindowsAuthorization { get; set; }

      public string Username { get; set; }

      public string Password { get; set; }

      public string ConnectionKey => $"{ConnectionString}/{LoodsmanDatabaseName}".ToLowerInvariant();
   }
}
