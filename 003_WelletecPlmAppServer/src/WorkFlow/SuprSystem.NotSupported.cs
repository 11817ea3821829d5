using System;
using Welletec.Plm.AppServer.Common;
using Welletec.Plm.AppServer.Contracts;
using Welletec.Plm.AppServer.Contracts.DTO.Workflow;

namespace Welletec.Plm.AppServer.WorkFlow
{
   /// <summary>
   /// Не поддерживаются (программа их не хранит, смысл их ответов в коде не виден): планы, их версии, задачи и участники,
   /// вехи, связи между поручениями, конфликты, вид поручения, трудозатраты, фиксированные свойства,
   /// шаблоны, связь с бизнес-процессами, поручения объектов, отчёты за период и загрузка, старые атрибуты (su*Attribute*),
   /// расширенный список (suGetTasksEx), массовые трудозатраты и плановые параметры.
   /// </summary>
   internal partial class SuprSystem
   {
      public int suGetActorTypesForVersion( int inIDPlanTask, int inIdActor ) => Error.ThrowMethodNotSupported( "suGetActorTypesForVersion" );

      public void suChangeTaskKind( int taskId, int taskKind ) => Error.ThrowMethodNotSupported( "suChangeTaskKind" );

      public TableResult suCheckResourceConflict( int inIdTask ) => Error.ThrowMethodNotSupported( "suCheckResourceConflict" );

      public object suSetTimeConflict( int inIdTask, int inFlag ) => Error.ThrowMethodNotSupported( "suSetTimeConflict" );

      public object suSetResourceConflict( int inIdTask, int inFlag ) => Error.ThrowMethodNotSupported( "suSetResourceConflict" );

      public int suNewMilestone( int parentId,int childPos, string topic, object description, int authorId, DateTime planStartDate, object deadline, object startDate, int priority, int taskState, int calcDirection, int beginRestriction ) => Error.ThrowMethodNotSupported( "suNewMilestone" );

      public void suUpdateMilestone( int taskId, string topic, object description, int authorId, DateTime planStartDate, object deadline, int priority, int calcDirection, int beginRestriction ) => Error.ThrowMethodNotSupported( "suUpdateMilestone" );

      public int suNewPlan( int parentId, int childPos, string stPlanName, string stDescription, int authorId, double planDuration, DateTime planStartDate, DateTime planFinishDate, object deadline, double duration, object startDate, object finishDate, int priority, int completion, int state, int calcDirection, int beginRestriction, int endRestriction ) => Error.ThrowMethodNotSupported( "suNewPlan" );

      public void suSetStateMilestone( int inIdTask, int inTaskState, string Comment, int TaskReference ) => Error.ThrowMethodNotSupported( "suSetStateMilestone" );

      public void suUpdatePlan( int inIDPlan, string stPlanName, string stDescription, int inActual ) => Error.ThrowMethodNotSupported( "suUpdatePlan" );

      public void suDeletePlan( int inIDPlan ) => Error.ThrowMethodNotSupported( "suDeletePlan" );

      public int suNewPlanVersion( int inIDPlan, string stNumber, object dtDateOfCreate, object dtPeriodBegin,object dtPeriodEnd ) => Error.ThrowMethodNotSupported( "suNewPlanVersion" );

      public void suUpdatePlanVersion( int inIdPlanVersion, object dtPeriodBegin, object dtPeriodEnd ) => Error.ThrowMethodNotSupported( "suUpdatePlanVersion" );

      public void suDeletePlanVersion( int inIdPlanVersion ) => Error.ThrowMethodNotSupported( "suDeletePlanVersion" );

      public void suSetStatePlanVersion( int inIdPlanVersion, object dtDateOfApprove, int inState ) => Error.ThrowMethodNotSupported( "suSetStatePlanVersion" );

      public object suCheckTopicalityPlanVersion( int inIdPlanVersion ) => Error.ThrowMethodNotSupported( "suCheckTopicalityPlanVersion" );

      public int suNewPlanTask( int inIdPlanVersion, int inIdTask, int inChildPos, bool isCriticality ) => Error.ThrowMethodNotSupported( "suNewPlanTask" );

      public void suUpdatePlanTask( int inIdPlanVersion, int inIdTask, int inChildNum, bool isCriticality ) => Error.ThrowMethodNotSupported( "suUpdatePlanTask" );

      public void suDeletePlanTask( int inIdTask, int inIdPlanVersion ) => Error.ThrowMethodNotSupported( "suDeletePlanTask" );

      public void suSetPlanActor( int inActorType, int inIdActor, int inIdPlanVersion ) => Error.ThrowMethodNotSupported( "suSetPlanActor" );

      public void suDeletePlanActor( int inIdActor, int inActorType, int inIdPlanVersion ) => Error.ThrowMethodNotSupported( "suDeletePlanActor" );

      public TableResult suGetPlan( int inIDPlan ) => Error.ThrowMethodNotSupported( "suGetPlan" );

      public TableResult suGetPlanVersion( int inIdPlanVersion ) => Error.ThrowMethodNotSupported( "suGetPlanVersion" );

      public TableResult suGetWorkerPlanVersions( int inIdUser, int inActorType, int inState ) => Error.ThrowMethodNotSupported( "suGetWorkerPlanVersions" );

      public TableResult suGetPlanTasks( int inIdPlanVersion ) => Error.ThrowMethodNotSupported( "suGetPlanTasks" );

      public TableResult suGetPlanActors( int inIdPlanVersion ) => Error.ThrowMethodNotSupported( "suGetPlanActors" );

      public void suRefreshPlanTask( int inIdPlanVersion ) => Error.ThrowMethodNotSupported( "suRefreshPlanTask" );

      public TableResult suGetPlans( int inIdActor, int inActual ) => Error.ThrowMethodNotSupported( "suGetPlans" );

      public TableResult suGetPlanVersions( int inIDPlan ) => Error.ThrowMethodNotSupported( "suGetPlanVersions" );

      public TableResult suGetPlanTask( int inIDPlanTask ) => Error.ThrowMethodNotSupported( "suGetPlanTask" );

      public void suSetActualDatesMilestone( int inIdTask, object dtStart ) => Error.ThrowMethodNotSupported( "suSetActualDatesMilestone" );

      public TableResult suGetTasksByObjectID( int inIDobject, int inMode ) => Error.ThrowMethodNotSupported( "suGetTasksByObjectID" );

      public TableResult suTasksPlansByPeriod( int[] taskIdList, object dtBegin, object dtEnd, string stWorkers, string stAuthors ) => Error.ThrowMethodNotSupported( "suTasksPlansByPeriod" );

      public TableResult suNotStartedTasks( int[] taskIdList, string stWorkers, string stAuthors ) => Error.ThrowMethodNotSupported( "suNotStartedTasks" );

      public TableResult suOverdueTasks( int[] taskIdList, object dtBegin, object dtEnd, string stWorkers, string stAuthors ) => Error.ThrowMethodNotSupported( "suOverdueTasks" );

      public TableResult suGetUserWorkLoad( int[] taskIdList, object dtBegin, object dtEnd, string stStates, string stWorkers, string stAuthors, int inUseWorkload, int inMinWorkLoad, sbyte inRetSummary, sbyte inRetMilestone ) => Error.ThrowMethodNotSupported( "suGetUserWorkLoad" );

      public void suBindWFProcess( int inTaskID, int inBPID ) => Error.ThrowMethodNotSupported( "suBindWFProcess" );

      public int suUnbindWFProcess( int inTaskID ) => Error.ThrowMethodNotSupported( "suUnbindWFProcess" );

      public void suSetWFProcessParams( int inTaskID, int inStartMode, int inTBP_ID, int inPDMobjectID, int inStartPoint ) => Error.ThrowMethodNotSupported( "suSetWFProcessParams" );

      public object suGetRelatedTask( int inBP_ID ) => Error.ThrowMethodNotSupported( "suGetRelatedTask" );

      public int suNewLink( int priorTaskId, int succTaskId, int linkType, int lag, DateTime dtDateLag ) => Error.ThrowMethodNotSupported( "suNewLink" );

      public void suUpdateLink( int linkId, int linkType, int lag, DateTime dtDateLag ) => Error.ThrowMethodNotSupported( "suUpdateLink" );

      public void suDeleteLink( int linkId ) => Error.ThrowMethodNotSupported( "suDeleteLink" );

      public object suNewAttribute( string name, int attrType ) => Error.ThrowMethodNotSupported( "suNewAttribute" );

      public object suUpdateAttribute( int attrId, string name, int attrType ) => Error.ThrowMethodNotSupported( "suUpdateAttribute" );

      public void suDeleteAttribute( int attrId ) => Error.ThrowMethodNotSupported( "suDeleteAttribute" );

      public object suGetAttributeList() => Error.ThrowMethodNotSupported( "suGetAttributeList" );

      public object suNewAttributeValue( int taskId, string attrName, object Value, int valueType ) => Error.ThrowMethodNotSupported( "suNewAttributeValue" );

      public void suUpdateAttributeValue( int taskId, int attrId, int attrValueId, string attrName, object Value, int valueType ) => Error.ThrowMethodNotSupported( "suUpdateAttributeValue" );

      public void suDeleteAttributeValue( int attrValueId ) => Error.ThrowMethodNotSupported( "suDeleteAttributeValue" );

      public object suGetAttributeValueList() => Error.ThrowMethodNotSupported( "suGetAttributeValueList" );

      public TableResult suGetLinks( int taskId, int direction, int full, int mode, string[] attrList ) => Error.ThrowMethodNotSupported( "suGetLinks" );

      public TableResult suGetTasksEx( int userId, int userAspect, int[] stateList, int rangeParam, object rangeStart, object rangeEnd, int mode, string[] attrList ) => Error.ThrowMethodNotSupported( "suGetTasksEx" );

      public TableResult suGetLinksAll( int[] taskIdList, int direction, int full, int mode, string[] attrList ) => Error.ThrowMethodNotSupported( "suGetLinksAll" );

      public int suGetExistParent( int IdTaskPrior, int IdTaskSucc ) => Error.ThrowMethodNotSupported( "suGetExistParent" );

      public int suGetExistPrior( int IdTaskPrior, int IdTaskSucc ) => Error.ThrowMethodNotSupported( "suGetExistPrior" );

      public TableResult suGetTasksByObjects( string objectList, int mode ) => Error.ThrowMethodNotSupported( "suGetTasksByObjects" );

      public int suNewTaskWork( int taskId, DateTime date, double work, string comment ) => Error.ThrowMethodNotSupported( "suNewTaskWork" );

      public void suUpdateTaskWork( int id, DateTime date, double work, string comment ) => Error.ThrowMethodNotSupported( "suUpdateTaskWork" );

      public void suDeleteTaskWork( int id ) => Error.ThrowMethodNotSupported( "suDeleteTaskWork" );

      public TableResult suGetTaskWorkList( int taskId ) => Error.ThrowMethodNotSupported( "suGetTaskWorkList" );

      public void suSetPlanWork( int taskId, double planWork ) => Error.ThrowMethodNotSupported( "suSetPlanWork" );

      public void suSetActualWork( int taskId, double work ) => Error.ThrowMethodNotSupported( "suSetActualWork" );

      public void suSetTaskFixedProperty( int taskId, int fixedProperty ) => Error.ThrowMethodNotSupported( "suSetTaskFixedProperty" );

      public TableResult suGetTaskTemplatesInfo() => Error.ThrowMethodNotSupported( "suGetTaskTemplatesInfo" );

      public TableResult suGetTaskTemplatesContent() => Error.ThrowMethodNotSupported( "suGetTaskTemplatesContent" );

      public void suSetTaskTemplatesContent( byte[] content ) => Error.ThrowMethodNotSupported( "suSetTaskTemplatesContent" );

      public TableResult suGetPlanList( int userId, short initiatorRole, short executorRole, short subscriberRole, int[] stateList, int showArchive, int mode ) => Error.ThrowMethodNotSupported( "suGetPlanList" );

      public void suSetPlanArchive( int taskId, bool extract ) => Error.ThrowMethodNotSupported( "suSetPlanArchive" );

      public TableResult suSetTaskPlanParameters( PlanParameter[] planParameters ) => Error.ThrowMethodNotSupported( "suSetTaskPlanParameters" );

      public TableResult suSetActualWorkToTasks( int[] taskIds, double work ) => Error.ThrowMethodNotSupported( "suSetActualWorkToTasks" );
   }
}
