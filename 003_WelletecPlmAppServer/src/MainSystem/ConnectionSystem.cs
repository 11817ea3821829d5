using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net.NetworkInformation;
using System.Reflection;
using System.Xml.Serialization;
using AppServer.Configuration;
using Microsoft.AspNetCore.Authentication.JwtBearer;
using Microsoft.AspNetCore.Http;
using Welletec.Plm.AppServer.Audit;
using Welletec.Plm.AppServer.Authentication;
using Welletec.Plm.AppServer.Common;
using Welletec.Plm.AppServer.Contracts;
using Welletec.Plm.AppServer.Core;
using Welletec.Plm.AppServer.Metadata;
using Welletec.Plm.AppServer.Service;
using Welletec.Plm.Common;
using Welletec.Plm.Common.AppServer;
using Welletec.Plm.Common.Log;
using Welletec.Plm.DbAccess;

namespace Welletec.Plm.AppServer.MainSystem
{
   /// <summary>
   /// The client's connection: the databases of LoodsmanCommon.ini, the login of a user into one of
   /// them (the client session then works in that database as that user), the session's settings and
   /// the server's own status.
   /// </summary>
   public class ConnectionSystem : ServiceComponentBase, IMainSystemConnectionContract
   {
      private readonly DbSessionProvider _dbSessionProvider;
      private readonly IHttpContextAccessor _httpContextAccessor;
      private readonly SessionManager _sessionManager;
      private readonly LoodsmanCommonConfiguration _loodsmanCommonIni;

      public ConnectionSystem(DbSessionProvider dbSessionProvider, IHttpContextAccessor httpContextAccessor, SessionManager sessionManager,
         LoodsmanCommonConfiguration loodsmanCommonIni)
         : base(dbSessionProvider, httpContextAccessor)
      {
         _dbSessionProvider = dbSessionProvider;
         _httpContextAccessor = httpContextAccessor;
         _sessionManager = sessionManager;
         _loodsmanCommonIni = loodsmanCommonIni;
      }

      /// <summary>
      /// What the session keeps of its settings between calls.
      /// </summary>
      private sealed class Settings
      {
         public string Format = "";
         public HashSet<string> WorkModes = new(StringComparer.OrdinalIgnoreCase);
         public int EventProcessingState;
      }

      private Settings SessionSettings => ClientSession.GetOrAddState<Settings>();

      #region Databases and login

      /// <summary>
      /// The names of the databases, comma-separated; a failure comes back in errCode and errMsg.
      /// </summary>
      public object GetDBList(ref object errCode, ref object errMsg)
      {
         try
         {
            var list = GetDbList2();
            errCode = 0;
            errMsg = "";
            return list;
         }
         catch (PdmException ex)
         {
            errCode = ex.ErrorCode;
            errMsg = ex.Message;
            return "";
         }
      }

      public object GetDbList2() => string.Join(",", _loodsmanCommonIni.GetDbList().Select(x => x.DatabaseName));

      /// <summary>
      /// Logs in as the operating-system account the request was authenticated with, or as the user the SSO
      /// service's token named (the bearer sign-in of Program.cs, which found him by his SSO guid).
      /// </summary>
      public object ConnectToDB(string stDBName)
      {
         var identity = _httpContextAccessor.HttpContext?.User.Identity;
         if (identity is not { IsAuthenticated: true })
            Error.ThrowUserAuthorizationFailed(identity?.Name ?? "");
         if (identity.AuthenticationType == JwtBearerDefaults.AuthenticationScheme)
            return Login(ClientSession, stDBName, identity.Name, null, _ => true);
         return Connect(stDBName, identity.Name, null, true);
      }

      public object ConnectToDBEx(string stDBName, string stUser, [NoLog] string stPassword) => Connect(stDBName, stUser, stPassword, false);

      public void ConnectToDBAuthTicket(byte[] ticket)
      {
         var data = AuthenticationTicketManager.DecryptAuthenticationTicket(ticket);
         Connect(data.DbName, data.IsOsUser ? data.OsUsername : data.Username, data.Password, data.IsOsUser);
      }

      /// <summary>
      /// The logged-in user goes on in another database, where an account of the same name must exist.
      /// </summary>
      public object ChangeDB(string stDBName)
      {
         var session = ClientSession;
         if (session.UserCredential == null)
            Error.ThrowCannotChangeDb(stDBName);
         return Login(session, stDBName, session.Username, null, _ => true);
      }

      /// <summary>
      /// Connects the client's session to the database as the user: the user must exist there with a
      /// status that allows work and, unless an operating-system account logs in, the password must
      /// match its hash. Returns the user's id.
      /// </summary>
      public int Connect(string dbName, string userName, [NoLog] string password, bool isOsUser)
      {
         return Login(ClientSession, dbName, userName, isOsUser ? null : password, auth =>
         {
            if (isOsUser)
               return auth._OS_USER;
            if (auth._AUTH_DATA == null)
               Error.ThrowUserHasNoPassword(userName);
            return PasswordHash.CheckHashVersion(auth._AUTH_DATA) && PasswordHash.CreateFromHash(auth._AUTH_DATA).ValidatePassword(password ?? "");
         });
      }

      /// <summary>
      /// The sign-in goes to the audit log (audit.session): a refused one with the reason and, when the password given
      /// (password; null for an operating-system or SSO account) did not match, the mark of a wrong one.
      /// </summary>
      private int Login(ClientSession session, string dbName, string userName, [NoLog] string password, Func<DtoCOMM_GetUserAuthData, bool> isAuthentic)
      {
         var database = FindDatabase(dbName);
         session.Reset();
         session.Database = database;
         session.UserCredential = null;
         session.Username = null;
         var wrongPassword = false;
         try
         {
            var auth = DbLoodsmanSession.COMM_GetUserAuthData(_dbSessionProvider.GetAuthDbSession(session), userName, Result.SingleOrDefault<DtoCOMM_GetUserAuthData>);
            if (auth == null || (wrongPassword = !isAuthentic(auth)))
               Error.ThrowIncorrectLoginOrPassword(userName);
            if ((UserStatus)auth._STATUS != UserStatus.Available)
               Error.ThrowInvalidUserStatus(userName);

            session.Username = userName;
            session.UserCredential = new DbUserCredential { UserId = auth._ID_USER, Username = userName, UserSession = session.DbSessionId };
            Auditor.StartSession(database.DatabaseName, userName);
            return auth._ID_USER;
         }
         catch (Exception e)
         {
            session.Database = null;
            Auditor.StartSession(database.DatabaseName, userName, false, e.Message, wrongPassword ? password : null);
            throw;
         }
         finally
         {
            // The next call opens the database session again, now under the user's credential.
            session.Reset();
         }
      }

      #endregion

      #region The session

      public string CurrentBase => ClientSession?.UserCredential != null ? ClientSession.Database.DatabaseName : null;

      public object CurrentUser => ClientSession?.UserCredential != null ? ClientSession.Username : null;

      public string CurrentSession => ClientSession?.Id;

      /// <summary>
      /// 1 for an administrator, else 0.
      /// </summary>
      public object IsAdmin
      {
         get
         {
            var credential = ClientSession?.UserCredential;
            if (credential == null)
               Error.ThrowConnectNotEstab();
            return DbLoodsmanSession.MD_GetUserList(db, Result.List<DtoMD_GetUserList>).FirstOrDefault(x => x._ID == credential.UserId)?._IS_ADMIN ?? 0;
         }
      }

      public string CurrentDBMS => CurrentBase == null ? null : (string)DbLoodsmanSession.COMM_GetDBMSName(db, Result.Table).Rows[0]["_NAME"];

      /// <summary>
      /// The kind of the database's server: 1 SQL Server, 3 PostgreSQL.
      /// </summary>
      public object GetDBMSKind(string stDBName)
      {
         return FindDatabase(stDBName).DbType == DbServerType.MsSql ? 1 : 3;
      }

      /// <summary>
      /// The database of LoodsmanCommon.ini by its name, in any case; PdmException 214 when it is not listed.
      /// </summary>
      private DbConnectionInfo FindDatabase(string dbName)
      {
         var database = _loodsmanCommonIni.GetDbList().FirstOrDefault(x => string.Equals(x.DatabaseName, dbName, StringComparison.OrdinalIgnoreCase));
         if (database == null)
            Error.ThrowBaseNotFound(dbName);
         return database;
      }

      public void SetFormat(string stFormat) => SessionSettings.Format = stFormat ?? "";

      /// <summary>
      /// A string, as ConfigServer's ConnectionSystem reads it.
      /// </summary>
      public string CurrentFormat => SessionSettings.Format;

      object IMainSystemConnectionContract.CurrentFormat => CurrentFormat;

      public void SetWorkMode(string stMode, bool boEnabled)
      {
         var modes = SessionSettings.WorkModes;
         lock (modes)
         {
            if (boEnabled)
               modes.Add(stMode);
            else
               modes.Remove(stMode);
         }
      }

      public int EventProcessingState
      {
         get => SessionSettings.EventProcessingState;
         set => SessionSettings.EventProcessingState = value;
      }

      /// <summary>
      /// The session is no longer held; a later call with its id starts a new one.
      /// </summary>
      public void CloseSession()
      {
         var session = ClientSession;
         if (session.UserCredential != null)
            Auditor.EndSession(session.Database.DatabaseName, session.Username);
         _sessionManager.RemoveSession(session);
      }

      /// <summary>
      /// A new session in the same database as the same user.
      /// </summary>
      public string CloneSession()
      {
         var session = ClientSession;
         if (session.UserCredential == null)
            Error.ThrowConnectNotEstab();
         return NewSession(session, session.Username, session.UserCredential.UserId);
      }

      /// <summary>
      /// A new session in the same database as another user; only an administrator may do it.
      /// </summary>
      public string ImpersonateAs(string username)
      {
         if ((int)IsAdmin != 1)
            Error.ThrowNoRight();
         var auth = DbLoodsmanSession.COMM_GetUserAuthData(db, username, Result.SingleOrDefault<DtoCOMM_GetUserAuthData>);
         if (auth == null)
            Error.ThrowUserNotFound(username);
         return NewSession(ClientSession, username, auth._ID_USER);
      }

      private string NewSession(ClientSession from, string userName, int userId)
      {
         var session = _sessionManager.GetSessionAndUpdateTime(Guid.NewGuid().ToString(), from.ClientAddress, from.ClientId);
         session.Database = from.Database;
         session.IsUnicode = from.IsUnicode;
         session.Username = userName;
         session.UserCredential = new DbUserCredential { UserId = userId, Username = userName, UserSession = session.DbSessionId };
         return session.Id;
      }

      #endregion

      #region The server

      public string AppServerName => Environment.MachineName;

      public string AppServerDomainName
      {
         get
         {
            var properties = IPGlobalProperties.GetIPGlobalProperties();
            return string.IsNullOrEmpty(properties.DomainName) ? properties.HostName : properties.HostName + "." + properties.DomainName;
         }
      }

      /// <summary>
      /// The address the request came to (scheme, host and base path).
      /// </summary>
      public string CurrentServerAddress
      {
         get
         {
            var request = _httpContextAccessor.HttpContext?.Request;
            return request == null ? null : $"{request.Scheme}://{request.Host}{request.PathBase}";
         }
      }

      public object ApplicationVersion => Program.GetVersion().ToString();

      public string VersionInfo => typeof(ConnectionSystem).Assembly.GetCustomAttribute<AssemblyInformationalVersionAttribute>()?.InformationalVersion
                                   ?? Program.GetVersion().ToString();

      /// <summary>
      /// LoodsmanAppServerStatus as XML: the sessions held and the mean duration of a call.
      /// </summary>
      public string GetServerStatus()
      {
         var status = new LoodsmanAppServerStatus
         {
            SessionCount = (uint)_sessionManager.SessionCount,
            ApiCallDurationAvg = _sessionManager.ApiCallDurationAvg,
            ErrorMessage = ""
         };
         using var writer = new StringWriter();
         new XmlSerializer(typeof(LoodsmanAppServerStatus)).Serialize(writer, status);
         return writer.ToString();
      }

      /// <summary>
      /// Drops the pooled connections to every kind of database server.
      /// </summary>
      public void ClearAllPools()
      {
         DbSession.ClearAllPools(DbServerType.MsSql);
         DbSession.ClearAllPools(DbServerType.PostgreSql);
      }

      #endregion

      #region Not supported

      public object ConnectToDBAsUser(string stDBName, string stUser, [NoLog] string stPassword, string stImpersonatedUser) => Error.ThrowMethodNotSupported();

      public object CheckDBVersion() => Error.ThrowMethodNotSupported();

      public object Impersonate => Error.ThrowMethodNotSupported(nameof(Impersonate));

      public object GetLayoutPath() => Error.ThrowMethodNotSupported();

      public object GetTemplatePath() => Error.ThrowMethodNotSupported();

      public TableResult GetNextPacket() => Error.ThrowMethodNotSupported();

      public object IsRemainedData => Error.ThrowMethodNotSupported(nameof(IsRemainedData));

      public void StartWork() => Error.ThrowMethodNotSupported();

      public TableResult GetConnectionOptions() => Error.ThrowMethodNotSupported();

      public TableResult GetSessionsInfo() => Error.ThrowMethodNotSupported();

      #endregion
   }
}
