/*
 * Checks, creates and drops user replacements, and lists what a missing user holds and what a
 * replacement passed on. Each check gathers error texts, and ToResult turns them into a result
 * that succeeds only when there are none. CreateUserReplacement and DropUserReplacement run their
 * check first and reach the database only when it passes. Creation is audited on success and on
 * failure alike, if the replacement audit tag is enabled. Of the id arrays, only the stage and
 * business process ids reach the database.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Welletec.Plm.AppServer.Audit;
using Welletec.Plm.AppServer.Audit.Model;
using Welletec.Plm.AppServer.Common;
using Welletec.Plm.AppServer.Contracts;
using Welletec.Plm.AppServer.Core;
using Welletec.Plm.AppServer.Service;
using Welletec.Plm.DbAccess;

namespace Welletec.Plm.AppServer.MainSystem
{
   /// <summary>
   /// Замещение отсутствующего пользователя: заместителю передаются выбранные этапы (заданные самому отсутствующему) и
   /// бизнес-процессы (которыми он владеет) до даты окончания; удаление замещения возвращает то, что заместитель ещё
   /// держит. Блокировок (check-out) и поручений (Supr; их список — GetTasksOfUser) замещение программы не передаёт.
   /// </summary>
   internal class UserReplacementSystem : ServiceComponentBase, IUserReplacementContract
   {
      public UserReplacementSystem( DbSessionProvider dbSessionProvider )
         : base( dbSessionProvider )
      {
      }

      /// <summary> Ошибки: неизвестный отсутствующий или заместитель, заместитель заблокирован или он же отсутствующий. </summary>
      public UserReplacementResult CheckUserReplacement( string missingUser, string altUser, int[] lockIds, int[] taskIds, int[] stageIds, int[] bprocIds )
      {
         // Users from the list query with argument 1, keyed by name ignoring letter case.
         // ToDictionary throws if two names differ only in case.
         var users = DbLoodsmanSession.WFV_GetUserList( db, 1, Result.List ).ToDictionary( x => x._NAME, StringComparer.OrdinalIgnoreCase );
         var errors = new List<string>();
         // A null name is looked up as the empty string, because a dictionary throws on a null
         // key.
         if ( !users.ContainsKey( missingUser ?? string.Empty ) )
            errors.Add( $"Пользователь \"{missingUser}\" не найден." );
         // The substitute's row is kept so that its status can be checked. Status 2 is the case
         // reported as blocked.
         if ( !users.TryGetValue( altUser ?? string.Empty, out var alt ) )
            errors.Add( $"Заместитель \"{altUser}\" не найден." );
         else if ( alt._STATUS == 2 )
            errors.Add( $"Заместитель \"{altUser}\" заблокирован." );
         // Compared with the same case rule as the lookup, so two spellings that differ only in
         // case are one user. Two nulls also count as equal, so they give both "not found" errors
         // and this one.
         if ( string.Equals( missingUser, altUser, StringComparison.OrdinalIgnoreCase ) )
            errors.Add( "Пользователь не может замещать сам себя." );
         // Every error is reported, not just the first. Id 0 stands for no replacement yet.
         return ToResult( 0, errors );
      }

      /// <summary>
      /// A replacement exists when its info query returns at least one row. The given id is
      /// returned whether or not it was found.
      /// </summary>
      public UserReplacementResult CheckDropUserReplacement( int replId ) =>
         ToResult( replId, DbLoodsmanSession.WFV_GetReplacementInfo( db, replId, Result.List ).Count == 0
            ? new List<string> { $"Замещение {replId} не найдено." }
            : new List<string>() );

      public UserReplacementResult CreateUserReplacement( string missingUser, string altUser, DateTime dtEnd, int[] lockIds, int[] taskIds, int[] stageIds, int[] bprocIds )
      {
         var check = CheckUserReplacement( missingUser, altUser, lockIds, taskIds, stageIds, bprocIds );
         // A dtEnd equal to the OLE Automation zero date is sent as null. Null id arrays are sent
         // as empty big-endian lists.
         if ( check.Success )
            check.ReplacementId = DbLoodsmanSession.WFV_CreateUserReplacement( db, missingUser, altUser,
               dtEnd == DateTime.FromOADate( 0 ) ? null : dtEnd, ConvertEx.ToBigEndian( stageIds ?? [] ), ConvertEx.ToBigEndian( bprocIds ?? [] ) );
         // A failed attempt is audited too: its ReplacementId is null and its Messages carry the
         // errors.
         if ( Auditor.IsTagEnabled( Auditor.UserReplacementTag ) )
            Auditor.UserReplacement( new UserReplacemntCreationPacket( db.DatabaseName, db.UserCredential.Username )
            {
               ReplacementId = check.Success ? check.ReplacementId : null, MissingUser = missingUser, AltUser = altUser, Successful = check.Success,
               Messages = check.Messages
            } );
         return check;
      }

      public UserReplacementResult DropUserReplacement( int replId )
      {
         var check = CheckDropUserReplacement( replId );
         // Dropping happens only for a replacement that the check found, so an unknown id returns
         // its error without a database call.
         if ( check.Success )
            DbLoodsmanSession.WFV_DropUserReplacement( db, replId );
         return check;
      }

      /// <summary> Этапы и бизнес-процессы пользователя, которые замещение может передать. </summary>
      public TableResult GetRightListOfMissingUser( string missingUser ) =>
         DbLoodsmanSession.WFV_GetRightListOfMissingUser<TableResult>( db, missingUser, MethodResult );

      public TableResult GetReplListForDepartment( int depId ) =>
         DbLoodsmanSession.WFV_GetReplListForDepartment<TableResult>( db, depId, MethodResult );

      public TableResult GetReplListForUser( string userName, bool isMissingUser ) =>
         DbLoodsmanSession.WFV_GetReplListForUser<TableResult>( db, userName, isMissingUser, MethodResult );

      /// <summary> Рабочие проекты пользователя (_ID, _NAME — описание проекта). </summary>
      public TableResult GetCheckOutsOfUser( string missingUser, string filter ) =>
         DbLoodsmanSession.FILES_GetCheckOutsOfUser<TableResult>( db, missingUser, filter, MethodResult );

      public TableResult GetReplacementInfo( int replId ) =>
         DbLoodsmanSession.WFV_GetReplacementInfo<TableResult>( db, replId, MethodResult );

      /// <summary> Что замещение передало заместителю. </summary>
      public TableResult GetRightListOfReplacement( int replId, string filter ) =>
         DbLoodsmanSession.WFV_GetRightListOfReplacement<TableResult>( db, replId, filter, MethodResult );

      /// <summary> Незавершённые поручения (Supr), которые исполняет отсутствующий пользователь (_ID, _NAME, _TASK_STATE). </summary>
      public TableResult GetTasksOfUser( string missingUser, string filter ) =>
         DbLoodsmanSession.WFV_GetTasksOfUser<TableResult>( db, missingUser, filter, MethodResult );

      public TableResult GetWFTasksOfUser( string missingUser, string filter ) =>
         DbLoodsmanSession.WFV_GetWFTasksOfUser<TableResult>( db, missingUser, filter, MethodResult );

      public TableResult GetBProcOfUser( string missingUser, string filter ) =>
         DbLoodsmanSession.WFV_GetBProcOfUser<TableResult>( db, missingUser, filter, MethodResult );

      public TableResult GetAltUsersForMissingUser( string missingUser ) =>
         DbLoodsmanSession.WFV_GetAltUsersForMissingUser<TableResult>( db, missingUser, MethodResult );

      /// <summary> Версии, взятые в рабочий проект. </summary>
      public TableResult GetCheckOutLockedObjects( int lockId ) =>
         DbLoodsmanSession.FILES_GetCheckOutLockedObjects<TableResult>( db, lockId, MethodResult );

      /// <summary>
      /// Every text becomes an Error message. For example, two texts give Success false with two
      /// messages, and none gives Success true with an empty array.
      /// </summary>
      private static UserReplacementResult ToResult( int replId, List<string> errors ) => new()
      {
         ReplacementId = replId,
         Success = errors.Count == 0,
         Messages = errors.Select( x => new UserReplacementMessage { Type = UserReplacementMessageType.Error, Message = x } ).ToArray()
      };
   }
}
