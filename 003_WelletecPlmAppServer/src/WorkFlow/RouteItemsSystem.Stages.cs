/*
 * Stages and subflows are written through a few database calls. WFV_InsUpdStageIntoBP creates or
 * updates the stage row and returns its id. WFV_SetStageProperty writes single named properties
 * such as "task", "actuated", "stop" or "tbp" as strings. WFV_SetStageExecutor sets the user, post
 * or group, and WFV_TransformStage switches a stage to or from a subprocess. Many public methods
 * are thin wrappers that chain into one another and end in these calls. Building a subflow needs a
 * fixed order: insert the stage, transform it, then set its stop flag.
 */
using System.Data;
using Welletec.Plm.AppServer.Common;
using Welletec.Plm.AppServer.Contracts;
using Welletec.Plm.DbAccess;

namespace Welletec.Plm.AppServer.WorkFlow
{
   /// <summary> Этапы и подпроцессы: свойства, исполнитель, сроки, документы и прикреплённые процессы. </summary>
   internal partial class RouteItemsSystem
   {
      /// <summary> Добавляет (inIdStage пуст или не больше 0) или изменяет этап; не заданные значения остаются прежними. </summary>
      public void InsUpdStageIntoBP( object stTask, object inCriticalTerm, object dtDatePlan, object inCanControl, object inActive, object inIdRole,
         object inIdUser, object inIdBProc, object inCanTransform, ref object inIdStage, object inTimeConstraint, object inFromBPStart )
      {
         // Object arguments become nullable values and the flags go through ToBool, so an absent
         // value is passed as null. The trailing null is the user group. The id returned by the
         // database replaces inIdStage, which gives the caller the new id after an insert.
         inIdStage = DbLoodsmanSession.WFV_InsUpdStageIntoBP( db, stTask?.ToString(), inCriticalTerm.CheckNullableIntParameter( nameof( inCriticalTerm ) ),
            dtDatePlan.CheckNullableDateParameter( nameof( dtDatePlan ) ), ToBool( inCanControl, nameof( inCanControl ) ), ToBool( inActive, nameof( inActive ) ),
            inIdRole.CheckNullableIntParameter( nameof( inIdRole ) ), inIdUser.CheckNullableIntParameter( nameof( inIdUser ) ),
            inIdBProc.CheckNullableIntParameter( nameof( inIdBProc ) ), ToBool( inCanTransform, nameof( inCanTransform ) ),
            inIdStage.CheckNullableIntParameter( nameof( inIdStage ) ), inTimeConstraint.CheckNullableIntParameter( nameof( inTimeConstraint ) ),
            inFromBPStart.CheckNullableIntParameter( nameof( inFromBPStart ) ), null );
      }

      /// <summary>
      /// This is the typed form of the same call: the LimitPointTypes value is cast to its int,
      /// null stays null, and userGroupId is passed where the object form passes null.
      /// </summary>
      public void InsUpdStageIntoBP2( string taskText, int? criticalTerm, DateTime? datePlan, bool? canControl, bool? isActive, int? postId, int? userId,
         int? routeId, bool? canTransform, ref object stageId, int? timeConstraint, global::AppServer.Contracts.Enums.Workflow.LimitPointTypes? fromBPStart,
         int? userGroupId )
      {
         stageId = DbLoodsmanSession.WFV_InsUpdStageIntoBP( db, taskText, criticalTerm, datePlan, canControl, isActive, postId, userId, routeId, canTransform,
            stageId.CheckNullableIntParameter( nameof( stageId ) ), timeConstraint, (int?)fromBPStart, userGroupId );
      }

      /// <summary> Исполнитель этапа: пользователь или должность (оба пусты — без исполнителя). </summary>
      public void SetStageExecutor( int inIdStage, object inIdUser, object inIdRole ) =>
         SetStageExecutorSimpleEx( inIdStage, inIdUser.CheckNullableIntParameter( nameof( inIdUser ) ), inIdRole.CheckNullableIntParameter( nameof( inIdRole ) ), 1, null );

      /// <summary>
      /// The executor setters chain Internal to Simple to SimpleEx, and only SimpleEx calls the
      /// database; SetStageExecutor supplies 1 for the access argument.
      /// </summary>
      public void SetStageExecutorSimple( int inIdStage, object inIdUser, object inIdRole, int inCheckAccess ) =>
         SetStageExecutorSimpleEx( inIdStage, inIdUser.CheckNullableIntParameter( nameof( inIdUser ) ), inIdRole.CheckNullableIntParameter( nameof( inIdRole ) ), inCheckAccess, null );

      public void SetStageExecutorInternal( int inIdStage, object inIdUser, object inIdRole, int inCheckAccess ) =>
         SetStageExecutorSimple( inIdStage, inIdUser, inIdRole, inCheckAccess );

      /// <summary> Исполнитель этапа: пользователь, должность или группа пользователей (inIdRole). </summary>
      public void SetStageExecutorSimpleEx( int inIdStage, int? inIdUser, int? inIdPost, int inCheckAccess, int? inIdRole ) =>
         DbLoodsmanSession.WFV_SetStageExecutor( db, inIdStage, inIdUser, inIdPost, inIdRole );

      /// <summary>
      /// A null sign role is passed through as null.
      /// </summary>
      public void SetStageSignRole( int inIdStage, object inSignRole ) =>
         DbLoodsmanSession.WFV_SetStageSignRole( db, inIdStage, inSignRole.CheckNullableIntParameter( nameof( inSignRole ) ) );

      /// <summary> Срок этапа: длительность, плановая дата окончания, ограничение и точка отсчёта (от начала процесса или этапа). </summary>
      public void SetStageTerm( int inIdStage, int inTimeLimit, object vaPlanEnd, int inTimeConstraint, int inFromBPStart ) =>
         DbLoodsmanSession.WFV_SetStageTerm( db, inIdStage, inTimeLimit, vaPlanEnd.CheckNullableDateParameter( nameof( vaPlanEnd ) ), inTimeConstraint, inFromBPStart );

      public void SetStageTermInternal( int inIdStage, int inTimeLimit, object vaPlanEnd, int inTimeConstraint, int inFromBPStart, int inCheckAccess ) =>
         SetStageTerm( inIdStage, inTimeLimit, vaPlanEnd, inTimeConstraint, inFromBPStart );

      /// <summary>
      /// Properties reach the database as strings by key; a null task object is sent as null, not
      /// as an empty string.
      /// </summary>
      public void SetStageTask( int inIdStage, object stTask ) => DbLoodsmanSession.WFV_SetStageProperty( db, inIdStage, "task", stTask?.ToString() );

      /// <summary> Признак «актуально» (1) / «неактуально» (0). </summary>
      public void SetStageActuated( int inIdStage, int inActuated ) => SetStageActuatedSimple( inIdStage, inActuated, 1 );

      /// <summary>
      /// The number is written as decimal text, e.g. 1 becomes "1".
      /// </summary>
      public void SetStageActuatedSimple( int inIdStage, int inActuated, int inCheckAccess ) =>
         DbLoodsmanSession.WFV_SetStageProperty( db, inIdStage, "actuated", inActuated.ToString() );

      /// <summary> Назначать ли исполнителем владельца процесса. </summary>
      public void SetStageAssignOwner( int inIdStage, int biAssignOwner ) =>
         DbLoodsmanSession.WFV_SetStageProperty( db, inIdStage, "assign_owner", biAssignOwner.ToString() );

      /// <summary>
      /// The flag is stored as "1" for true and "0" for false, matching the integer text written by
      /// the other property setters.
      /// </summary>
      public void SetSubFlowAutoCompletion( int stageId, bool autoCompletion ) =>
         DbLoodsmanSession.WFV_SetStageProperty( db, stageId, "auto_completion", autoCompletion ? "1" : "0" );

      /// <summary> Исполнитель этапа или подпроцесса из секции исполнителя: должность или группа (RoleId). </summary>
      public void UpdateTaskProperties( int inIdStage, global::AppServer.Contracts.DTO.Workflow.UpdateRouteStageOrSubFlowDto properties )
      {
         // Nothing happens without an executor section; with one, UserId, PostId and RoleId go to
         // user, post and group, and a null in any of them is passed through as null.
         if ( properties?.ExecutorSection is { } executor )
            SetStageExecutorSimpleEx( inIdStage, executor.UserId, executor.PostId, 1, executor.RoleId );
      }

      /// <summary> Этап становится подпроцессом типового процесса vaIdTBP (состояние и исполнитель остаются). </summary>
      public void TransformStageToSubProcess( int inIdStage, object vaIdTBP ) => TransformStageToSubProcessSimple( inIdStage, vaIdTBP );

      /// <summary>
      /// true converts the stage into a subprocess of the given typical process;
      /// TransformSubProcessToStage passes false with no typical process.
      /// </summary>
      public void TransformStageToSubProcessSimple( int inIdStage, object vaIdTBP ) =>
         DbLoodsmanSession.WFV_TransformStage( db, inIdStage, vaIdTBP.CheckNullableIntParameter( nameof( vaIdTBP ) ), true );

      public void TransformSubProcessToStage( int inIdSubFlow ) => DbLoodsmanSession.WFV_TransformStage( db, inIdSubFlow, null, false );

      /// <summary> Подпроцесс процесса inIdBP по типовому процессу inIdTBP; inStop — останавливает ли он родителя. </summary>
      public void InsSubFlow( int inIdBP, int inIdTBP, object inIdRole, object inIdUser, object stTask, int inTimeLimit, object vaPlanEnd, int inCanControl,
         int inActive, int inStop, int inCanTransform, out object inIdSubFlow, int inTimeConstraint, int inFromBPStart )
      {
         // The subflow starts as an ordinary stage inserted with a null stage id; int flags become
         // bools by comparison with zero, so inActive 2 gives true.
         var id = DbLoodsmanSession.WFV_InsUpdStageIntoBP( db, stTask?.ToString(), inTimeLimit, vaPlanEnd.CheckNullableDateParameter( nameof( vaPlanEnd ) ),
            inCanControl != 0, inActive != 0, inIdRole.CheckNullableIntParameter( nameof( inIdRole ) ), inIdUser.CheckNullableIntParameter( nameof( inIdUser ) ),
            inIdBP, inCanTransform != 0, null, inTimeConstraint, inFromBPStart, null );
         // The stage must exist before it can be transformed, so this call needs the id from the
         // insert.
         DbLoodsmanSession.WFV_TransformStage( db, id, inIdTBP, true );
         // The stop flag is set only after the transform, on the item that is now a subflow, as
         // text such as "1".
         DbLoodsmanSession.WFV_SetStageProperty( db, id, "stop", inStop.ToString() );
         // The out value is assigned last; if any of the three calls throws, the exception reaches
         // the caller and no id is returned.
         inIdSubFlow = id;
      }

      /// <summary> Изменяет подпроцесс; не заданные (null) значения остаются прежними, исполнитель меняется, если задан. </summary>
      public void UpdateSubFlow( int inIdSubFlow, object inIdUser, object stTask, object inTimeLimit, object vaPlanEnd, object inCanControl, object inActive,
         object inStop, object inCanTransform, object vaTBP_ID, object inTimeConstraint, object inFromBPStart )
      {
         // A boxed local is needed because InsUpdStageIntoBP takes the id by ref as object; the
         // null post and process arguments leave those values as they were.
         object id = inIdSubFlow;
         InsUpdStageIntoBP( stTask, inTimeLimit, vaPlanEnd, inCanControl, inActive, null, inIdUser, null, inCanTransform, ref id, inTimeConstraint, inFromBPStart );
         // Stop is written only when given, e.g. a null inStop leaves it unchanged and an inStop
         // of 0 writes "0".
         if ( inStop.CheckNullableIntParameter( nameof( inStop ) ) is int stop )
            DbLoodsmanSession.WFV_SetStageProperty( db, inIdSubFlow, "stop", stop.ToString() );
         // The typical process is changed through the "tbp" property, not by a new
         // WFV_TransformStage call.
         if ( vaTBP_ID.CheckNullableIntParameter( nameof( vaTBP_ID ) ) is int tbp )
            DbLoodsmanSession.WFV_SetStageProperty( db, inIdSubFlow, "tbp", tbp.ToString() );
      }

      public TableResult GetAttachDocListIntoStage( int inIdStage ) => DbLoodsmanSession.WFV_GetAttachDocListIntoStage( db, inIdStage, MethodResult );

      /// <summary>
      /// AddStageDocument uses 1 for the access argument and AddStageDocNoCheck uses 0; both end in
      /// AddStageDocumentSimple.
      /// </summary>
      public void AddStageDocument( int inIdStage, int inIdPDMObject, int inIdParentObject ) => AddStageDocumentSimple( inIdStage, inIdPDMObject, inIdParentObject, 1 );

      public void AddStageDocNoCheck( int inIdStage, int inIdPDMObject, int inIdParentObject, int boNoCheck ) =>
         AddStageDocumentSimple( inIdStage, inIdPDMObject, inIdParentObject, 0 );

      /// <summary>
      /// Only the stage id and the version id reach the database call.
      /// </summary>
      public void AddStageDocumentSimple( int inIdStage, int inIdVersion, int inIdParentVersion, int inCheckAccess ) =>
         DbLoodsmanSession.WFV_AddStageDocument( db, inIdStage, inIdVersion );

      /// <summary>
      /// Прикрепляет к этапу объекты objs — пары { id версии, id родителя }; строка на каждую (_STAGE_ID, _DOCUMENT_ID,
      /// _LINK_ID, _ERRCODE, _ERRMSG): ошибка одной не мешает остальным.
      /// </summary>
      public TableResult AddStageDocuments( int inIdStage, object[] objs )
      {
         // The five columns are added in the order that Rows.Add below fills them, so both must
         // change together.
         var table = new DataTable();
         table.Columns.Add( "_STAGE_ID", typeof( int ) );
         table.Columns.Add( "_DOCUMENT_ID", typeof( int ) );
         table.Columns.Add( "_LINK_ID", typeof( int ) );
         table.Columns.Add( "_ERRCODE", typeof( int ) );
         table.Columns.Add( "_ERRMSG", typeof( string ) );
         // A null array gives an empty table.
         foreach ( var obj in objs ?? [] )
         {
            // Each element must be an object[]; any other element throws an invalid cast outside
            // the try block, so the whole call fails instead of adding an error row.
            var pair = (object[])obj;
            // A null id becomes 0.
            var id = pair[0].CheckNullableIntParameter( "objs" ) ?? 0;
            // A one-element pair gets parent 0, e.g. { 15 } yields id 15 and parent 0.
            var parent = pair.Length > 1 ? pair[1].CheckNullableIntParameter( "objs" ) ?? 0 : 0;
            // These are the values for success: code 0 and an empty message.
            var (code, message) = (0, "");
            try
            {
               AddStageDocumentSimple( inIdStage, id, parent, 1 );
            }
            catch ( Exception e )
            {
               (code, message) = (e is PdmException pdm ? pdm.ErrorCode : -1, e.Message);
            }
            // A row is added for every pair; a PdmException keeps its error code, any other
            // exception gets -1, and the exception's message goes into _ERRMSG.
            table.Rows.Add( inIdStage, id, parent, code, message );
         }
         // The table is read back through a data reader, so the result takes the same TableResult
         // form as the database-backed methods.
         return MethodResultSerializer.SerializeReader( table.CreateDataReader() );
      }

      public void DelStageDocument( int inIdStage, int inIdPDMObject ) => DelStageDocumentSimple( inIdStage, inIdPDMObject, 1 );

      /// <summary>
      /// Unlike AddStageDocNoCheck, this method passes the check argument on as given.
      /// </summary>
      public void DelStageDocNoCheck( int inIdStage, int inIdPDMObject, int inCheck ) => DelStageDocumentSimple( inIdStage, inIdPDMObject, inCheck );

      public void DelStageDocumentSimple( int inIdStage, int inIdVersion, int inCheckAccess ) =>
         DbLoodsmanSession.WFV_DelStageDocument( db, inIdStage, inIdVersion );

      /// <summary>
      /// Attaching and detaching share one call, told apart by the final true or false.
      /// </summary>
      public void AttachBProcIntoStage( int idStage, int idBProc ) => DbLoodsmanSession.WFV_AttachBProcIntoStage( db, idStage, idBProc, true );

      public void DetachBProcFromStage( int idStage, int idBProc ) => DbLoodsmanSession.WFV_AttachBProcIntoStage( db, idStage, idBProc, false );

      public TableResult GetAttachBProcessesIntoStage( int idStage ) => DbLoodsmanSession.WFV_GetAttachBProcessesIntoStage( db, idStage, MethodResult );

      public TableResult GetAttachStagesIntoBProcess( int idBproc ) => DbLoodsmanSession.WFV_GetAttachStagesIntoBProcess( db, idBproc, MethodResult );

      /// <summary>
      /// Null stays null, 0 gives false and any other int gives true, e.g. 3 gives true.
      /// </summary>
      private static bool? ToBool( object value, string name ) => value.CheckNullableIntParameter( name ) is int i ? i != 0 : null;
   }
}
