using Welletec.Plm.AppServer.Common;
using Welletec.Plm.AppServer.Contracts;

namespace Welletec.Plm.AppServer.WorkFlow
{
   /// <summary> Списки поручений пользователя, поиск, избранное и проекты. </summary>
   internal partial class SuprSystem
   {
      /// <summary> Поручения, которые пользователь исполняет, в состояниях stateList (пусто — в любых). </summary>
      public TableResult suGetIncomingTasks( int userId, int[] stateList, int mode, string[] attrList = null ) =>
         UserTasks( 1, userId, stateList, 0, mode, attrList );

      /// <summary> Поручения, автор которых — пользователь. </summary>
      public TableResult suGetOutcomingTasks( int userId, int[] stateList, int mode, string[] attrList = null ) =>
         UserTasks( 2, userId, stateList, 0, mode, attrList );

      public TableResult suGetSubscribedTasks( int userId, int[] stateList, int mode, string[] attrList = null ) =>
         UserTasks( 3, userId, stateList, 0, mode, attrList );

      /// <summary> Поручения, которые пользователь проверяет. </summary>
      public TableResult suGetCheckingTasks( int userId, int[] stateList, int mode, string[] attrList = null ) =>
         UserTasks( 4, userId, stateList, 0, mode, attrList );

      /// <summary> Не полученные исполнителем назначенные, идущие и приостановленные поручения. </summary>
      public TableResult suGetNewTasks( int userId, int mode, string[] attrList = null ) => UserTasks( 5, userId, null, 0, mode, attrList );

      public TableResult suGetCompletedTasks( int userId, int mode, string[] attrList = null ) => UserTasks( 6, userId, null, 0, mode, attrList );

      /// <summary> Архивные поручения пользователя (исполнителя или автора), завершённые в году year (0 — в любом). </summary>
      public TableResult suGetArchivedTasks( int userId, int year, int mode, string[] attrList ) => UserTasks( 7, userId, null, year, mode, attrList );

      public TableResult suGetCancelledTasks( int userId, int year, int mode, string[] attrList ) => UserTasks( 8, userId, null, year, mode, attrList );

      public TableResult suGetFavTasks( int IdUser, int mode, string[] attrList ) => UserTasks( 9, IdUser, null, 0, mode, attrList );

      public void suNewFavTask( int inIdTask, int inIdUser ) => DbLoodsmanSession.suSetFavTask( db, inIdTask, inIdUser, true );

      public void suDelFavTask( int inIdTask, int inIdUser ) => DbLoodsmanSession.suSetFavTask( db, inIdTask, inIdUser, false );

      /// <summary>
      /// Поручения, тема, описание, имя исполнителя или автора или имя вложения которых (как выбрано) содержат образец;
      /// Context — поручения, среди подзадач которых искать (null — все).
      /// </summary>
      public TableResult suFindTasksSimple( string stPattern, bool boTopic, bool boDescription, bool boWorkerName, bool boAuthorName,
         bool boAttachments, int[] Context, int mode, string[] attrList ) =>
         DbLoodsmanSession.suFindTasksSimple( db, stPattern, boTopic, boDescription, boWorkerName, boAuthorName, boAttachments,
            Context is null ? null : ConvertEx.ToBigEndian( Context ), mode, Attrs( attrList ), TaskRows );

      /// <summary>
      /// Проекты (корневые поручения), в которых пользователь — автор, исполнитель или проверяющий какого-либо поручения,
      /// или (inFetchSubscr 1) подписчик; stStates — их состояния через запятую (пусто — любые).
      /// </summary>
      public TableResult suGetProjects( int inIdUser, object stStates, sbyte inFetchSubscr ) =>
         DbLoodsmanSession.suGetProjects( db, inIdUser, ConvertEx.CheckStringParameter( stStates, nameof( stStates ) ), inFetchSubscr, TaskRows );

      private TableResult UserTasks( int kind, int userId, int[] stateList, int year, int mode, string[] attrList ) =>
         DbLoodsmanSession.suGetUserTasks( db, kind, userId, ConvertEx.ToBigEndian( stateList ?? [] ), year, mode, Attrs( attrList ), TaskRows );
   }
}
