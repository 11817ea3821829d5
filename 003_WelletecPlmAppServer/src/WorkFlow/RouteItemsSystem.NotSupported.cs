/*
 * Every member here is a one-line body that calls Error.ThrowMethodNotSupported, so each call
 * fails at run time whatever its arguments, and no database work is done. The members keep their
 * contract signatures but have no behaviour, and callers need the working counterparts in the
 * other parts of the class.
 */
using Welletec.Plm.AppServer.Common;
using Welletec.Plm.AppServer.Contracts;

namespace Welletec.Plm.AppServer.WorkFlow
{
   /// <summary> Члены контракта, которых программа не вызывает и смысл которых её код не раскрывает. </summary>
   internal partial class RouteItemsSystem
   {
      /// <summary>
      /// Process role and job lists are not available; GetUserGroups on the org structure lists the
      /// roles of a user or a post.
      /// </summary>
      public TableResult GetRoleListIntoProcess(int inID_Route) => Error.ThrowMethodNotSupported();

      public TableResult GetRoleListForUserIntoProcess(int inID_Route, int inIdUser) => Error.ThrowMethodNotSupported();

      public TableResult GetJobsListIntoProcess(int inID_Route) => Error.ThrowMethodNotSupported();

      public TableResult GetAttachDocListIntoStageLight(int inIdStage) => Error.ThrowMethodNotSupported();

      public void SetOperVariables(int inIdOper, string stVariables) => Error.ThrowMethodNotSupported();

      public TableResult GetAssignedStage(int inIdOper) => Error.ThrowMethodNotSupported();

      public TableResult GetTaskListEx() => Error.ThrowMethodNotSupported();

      public TableResult rep_ExecutedJobs(int inID_Parent) => Error.ThrowMethodNotSupported();

      public TableResult rep_CarriedOutJobs(int inID_Parent) => Error.ThrowMethodNotSupported();

      public void DelBPItem(int inIdItem) => Error.ThrowMethodNotSupported();

      public TableResult GetSeqBetweenItems(int inIdFirst, int inIdSecond) => Error.ThrowMethodNotSupported();

      /// <summary>
      /// Item state can only be changed through SetItemState or SetItemStateSimple; both of these
      /// variants throw.
      /// </summary>
      public object SetItemStateNoHandler(int inIdItem, int inState) => Error.ThrowMethodNotSupported();

      public object SetItemStateInternal(int inIdItem, int inState) => Error.ThrowMethodNotSupported();

      public TableResult GetSubProcsOfBP(int inIdRoute) => Error.ThrowMethodNotSupported();

      /// <summary>
      /// Task lists are available per user or actor through GetTaskListForUser and
      /// GetTaskListForActor, not per object version.
      /// </summary>
      public TableResult GetTaskListForObject(int inIdVersion, int inProcessStateMask, int inStageStateMode) => Error.ThrowMethodNotSupported();

      /// <summary>
      /// Stage dates cannot be set here; SetStageTerm in the stages part sets duration, plan end
      /// and constraint.
      /// </summary>
      public void SetStageDates(int stageId, [Welletec.Plm.AppServer.Contracts.Core.ComExportByRef()] object dtTaskSend, [Welletec.Plm.AppServer.Contracts.Core.ComExportByRef()] object dtStart, [Welletec.Plm.AppServer.Contracts.Core.ComExportByRef()] object dtEnd) => Error.ThrowMethodNotSupported();

      public TableResult GetAttachTaskListByObject(int idObject) => Error.ThrowMethodNotSupported();

      /// <summary>
      /// Only string item variables are supported, through GetRouteItemVariable and
      /// SetRouteItemVariable; both blob accessors throw.
      /// </summary>
      public void SetRouteItemBlobVariable(int itemId, byte[] value) => Error.ThrowMethodNotSupported();

      public TableResult GetRouteItemBlobVariable(int itemId) => Error.ThrowMethodNotSupported();

      /// <summary>
      /// None of the condition members is implemented, whether it lists, creates, adds, moves,
      /// deletes or updates operations.
      /// </summary>
      public TableResult GetConditionOperations(int condId) => Error.ThrowMethodNotSupported();

      public int CreateCondition(int bProcId) => Error.ThrowMethodNotSupported();

      public int AddConditionOperation(int condId, int operDescrId, string variables) => Error.ThrowMethodNotSupported();

      public int MoveConditionOperation(int condOperId, int operOrder) => Error.ThrowMethodNotSupported();

      public void DelConditionOperation(int condOperId) => Error.ThrowMethodNotSupported();

      public void UpdConditionOperation(int condOperId, int operDescrId, string variables) => Error.ThrowMethodNotSupported();

      /// <summary>
      /// Stage info is available one stage at a time through GetInfoAboutStage.
      /// </summary>
      public TableResult GetInfoAboutStages(int[] stageIds) => Error.ThrowMethodNotSupported();

      public TableResult GetTaskList(int[] stageIds, object dateBegin, object dateEnd, string stageStates, string bpStates, string workers) => Error.ThrowMethodNotSupported();
   }
}
