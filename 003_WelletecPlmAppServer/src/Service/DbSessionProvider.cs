using AppServer.Configuration;
using Welletec.Plm.AppServer.Common;
using Welletec.Plm.DbAccess;

namespace Welletec.Plm.AppServer.Service
{
   /// <summary>
   /// Opens and keeps the database session of a client session: to the database the client's
   /// session is connected to, under the login passwd.ini gives for that database server.
   /// </summary>
   public class DbSessionProvider
   {
      public const string APPLICATION_NAME = "Welletec.Plm.AppServer";

      private readonly PasswdIniConfiguration _passwdIni;

      public DbSessionProvider(PasswdIniConfiguration passwdIni)
      {
         _passwdIni = passwdIni;
      }

      /// <summary>
      /// The open database session of the client session (by default the one of the current call).
      /// Throws PdmException 206 when the client is not connected to a database, 202 when the
      /// database server refuses the connection.
      /// </summary>
      public DbSession GetAuthDbSession(ClientSession session = null)
      {
         session ??= ServiceOperationContext.Current?.Session;
         if (session?.Database == null)
            Error.ThrowDbIsNotConnected();

         lock (session)
         {
            if (session.DbSession is { IsOpen: true } open)
               return open;

            session.DbSession?.Dispose();
            session.DbSession = null;

            var auth = _passwdIni.GetServerAuthData(session.Database.ServerName);
            var dbSession = new DbSession(session.Database, auth?.Login, auth?.Password, APPLICATION_NAME) { UserCredential = session.UserCredential };
            try
            {
               dbSession.Open();
            }
            catch (DbInvocationException ex)
            {
               dbSession.Dispose();
               Error.ThrowErrorConnectToDBMS(session.Database.ServerName, auth?.Login, ex.Message);
            }

            session.DbSession = dbSession;
            return dbSession;
         }
      }
   }
}
