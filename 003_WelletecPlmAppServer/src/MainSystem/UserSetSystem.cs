using Welletec.Plm.AppServer.Common;
using Welletec.Plm.AppServer.Contracts;
using Welletec.Plm.AppServer.Core;
using Welletec.Plm.AppServer.Service;
using Welletec.Plm.DbAccess;

namespace Welletec.Plm.AppServer.MainSystem
{
   /// <summary>
   /// Наборы пользователя: именованные наборы объектов пользователя сессии. Набор открывается как версии, которые
   /// находят активные шаблоны поиска его самого и включённых в него наборов (групп); он хранит XML-шаблон своего
   /// представления и уровень доступа. Имя базы у методов — база сессии.
   /// </summary>
   internal class UserSetSystem : ServiceComponentBase, IUserSetContract
   {
      public UserSetSystem( DbSessionProvider dbSessionProvider )
         : base( dbSessionProvider )
      {
      }

      public void NewUserSet( string stUserSet, string stDBName, string stParentUserSet ) =>
         DbLoodsmanSession.PROC_NewUserSet( db, stUserSet, stParentUserSet );

      public void UpUserSetEx( string stUserSetName, string stDBName, string stNewUserSetName, string stGroupName, int inGroupOperation, bool boDel, int inAccess ) =>
         DbLoodsmanSession.PROC_UpUserSet( db, stUserSetName, stNewUserSetName, stGroupName, inGroupOperation, boDel, inAccess );

      public void UpFindPattern( string stFindPattern, string stUserSet, string stDBName, string stTypePattern, string stProductPattern, string stVersionPattern,
         string stStatePattern, string stAttrPattern, string stProjectPattern, int inIdPattern, bool boActive, bool boDel ) =>
         DbLoodsmanSession.PROC_UpFindPattern( db, stFindPattern, stUserSet, stTypePattern, stProductPattern, stVersionPattern, stStatePattern,
            stAttrPattern, stProjectPattern, inIdPattern, boActive, boDel );

      public void UpUserSet( string stUserSetName, string stDBName, string stNewUserSetName, string stGroupName, int inGroupOperation, bool boDel ) =>
         DbLoodsmanSession.PROC_UpUserSet( db, stUserSetName, stNewUserSetName, stGroupName, inGroupOperation, boDel, null );

      public TableResult GetUserSetList() => DbLoodsmanSession.PROC_GetUserSetList<TableResult>( db, MethodResult );

      /// <summary> inMode 3: шаблоны поиска набора, 4: включённые наборы (группы), 6: XML-шаблон. </summary>
      public TableResult GetInfoAboutUserSet( string stUserSet, string stDBName, int inMode ) =>
         DbLoodsmanSession.PROC_GetInfoAboutUserSet<TableResult>( db, stUserSet, inMode, MethodResultLongColumns( "_PATTERN" ) );

      /// <summary> inParams (0 — набор пользователя) в выборку не входит: другие значения в коде не названы. </summary>
      public TableResult OpenUserSet2( string stUserSet, int inParams ) =>
         DbLoodsmanSession.PROC_OpenUserSet<TableResult>( db, stUserSet, MethodResult );

      /// <summary> Пустая строка, если шаблон записан, иначе текст ошибки. </summary>
      public object SetUserSetPattern( string userSetName, string dbName, string xmlPattern )
      {
         try
         {
            DbLoodsmanSession.PROC_SetUserSetPattern( db, userSetName, xmlPattern );
            return string.Empty;
         }
         catch ( DbInvocationException e )
         {
            return e.Message;
         }
      }
   }
}
