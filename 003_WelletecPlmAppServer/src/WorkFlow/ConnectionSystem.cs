using Welletec.Plm.AppServer.Common;
using Welletec.Plm.AppServer.Contracts;
using Welletec.Plm.AppServer.Contracts.WorkFlow;
using Welletec.Plm.AppServer.Core;
using Welletec.Plm.AppServer.Service;
using Welletec.Plm.Common.Log;

namespace Welletec.Plm.AppServer.WorkFlow
{
   /// <summary>
   /// The workflow's view of the client's connection: the database and the user of the session (the client's
   /// connection, MainSystem.ConnectionSystem, holds them).
   /// </summary>
   internal class ConnectionSystem : ServiceComponentBase, IConnectionContract
   {
      private readonly MainSystem.ConnectionSystem _connection;

      public ConnectionSystem( DbSessionProvider dbSessionProvider, MainSystem.ConnectionSystem connection )
         : base( dbSessionProvider )
      {
         _connection = connection;
      }

      public void ConnectToDB( string stDBName, string stUser, [NoLog] string stPasword ) =>
         _connection.Connect( stDBName, stUser, stPasword, false );

      /// <summary> The database the session is connected to; null before the login. </summary>
      public string CurrentDataBase => _connection.CurrentBase;

      /// <summary> The id of the session's user. </summary>
      public int CurrentUserID => ClientSession?.UserCredential?.UserId ?? Error.ThrowConnectNotEstab();

      public void ConnectWorkFlowOnDBEx( string stDBName, string stIPAddress, string stUserName, [NoLog] string stUserPassword ) =>
         Error.ThrowMethodNotSupported();

      public string ComputerName => Error.ThrowMethodNotSupported( nameof( ComputerName ) );

      public TableResult GetDBConnectInfo() => Error.ThrowMethodNotSupported();

      public object GetSPVersion() => Error.ThrowMethodNotSupported();

      public void SenDbListForPgi( object vaData ) => Error.ThrowMethodNotSupported();

      public void SendDbList( object vaData ) => Error.ThrowMethodNotSupported();

      public object SetProps( string PropName, object PropValue ) => Error.ThrowMethodNotSupported();

      public void SetCurrentRoleName( string stRoleName ) => Error.ThrowMethodNotSupported();

      /// <summary> The session's user: _ID, _USERDIR, _FILEDIR, _MAIL, _NAME, _OS_USER. </summary>
      public TableResult GetInfoAboutCurrentUser() => DbLoodsmanSession.MD_GetInfoAboutCurrentUser( db, MethodResult );

      public TableResult GetAuditDBList() => Error.ThrowMethodNotSupported();

      public void SetAuditDbList( object vaData ) => Error.ThrowMethodNotSupported();

      public void SetResultDLLFunction( string stResult ) => Error.ThrowMethodNotSupported();
   }
}
