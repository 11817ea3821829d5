/*
 * Finds the MDM server configured for a database by matching its name without regard to case, and
 * reports whether a session to it works. CheckPolynomHealth takes the database of the current
 * request's client session, turns it into credentials through GetCredentials, and asks the shared
 * session factory for a session under them.
 */
using Microsoft.Extensions.Options;
using Welletec.Plm.AppServer.Common;
using Welletec.Plm.AppServer.Configuration;
using Welletec.Plm.AppServer.Service;

namespace Welletec.Plm.AppServer.Polynom
{
   /// <summary>
   /// The MDM server of the database the calling client is connected to (CustomPolynomServerOptions).
   /// </summary>
   public class PolynomInfo
   {
      private readonly PolynomSessionFactory _sessionFactory;
      private readonly CustomPolynomServerOptions _options;

      public PolynomInfo(PolynomSessionFactory sessionFactory, IOptions<CustomPolynomServerOptions> options)
      {
         _sessionFactory = sessionFactory;
         _options = options.Value;
      }

      /// <summary>
      /// Available when the database has an MDM server configured and a session to it is valid.
      /// </summary>
      public ConfServerCommands.PolynomCommands.Status CheckPolynomHealth()
      {
         // With no current context, session or database, the name is null, and it matches only a
         // configured entry whose name is also null.
         var credentials = GetCredentials(ServiceOperationContext.Current?.Session?.Database?.DatabaseName);
         var session = _sessionFactory.GetOrCreateSession(credentials);
         return session != null && session.IsValid()
            ? ConfServerCommands.PolynomCommands.Status.Available
            : ConfServerCommands.PolynomCommands.Status.Unavailable;
      }

      public PolynomCredentials GetCredentials(string databaseName)
      {
         // When several entries name the same database, for example "Main" and "MAIN", the first
         // one is used.
         var configuration = _options.PolynomConfigurationList
            .FirstOrDefault(x => string.Equals(x.LoodsmanDatabaseName, databaseName, StringComparison.OrdinalIgnoreCase));
         // Null when no entry matches; otherwise each call builds new credentials from the entry's
         // values.
         return configuration == null ? null : new PolynomCredentials
         {
            LoodsmanDatabaseName = configuration.LoodsmanDatabaseName,
            ConnectionString = configuration.PolynomConnectionString,
            IsWindowsAuthorization = configuration.UseWindowsAuthorization,
            Username = configuration.PolynomUsername,
            Password = configuration.PolynomPassword
         };
      }
   }
}
