/*
 * Members of SuprSystem that do no work. Every method here ignores its arguments, makes no
 * database call, and passes its own name as a string to Error.ThrowMethodNotSupported, which is
 * the sole expression of its body. Each string matches its method name exactly, so renaming a
 * method means renaming its string too. Working plan calls are in the planning part, where a plan
 * is a task of kind 2.
 */
using Welletec.Plm.AppServer.Common;
using Welletec.Plm.AppServer.Contracts;

namespace Welletec.Plm.AppServer.WorkFlow
{
   /// <summary>
   /// Не поддерживаются (их ничто в программе не вызывает, смысл их ответов в коде не виден): версии планов, их задачи и
   /// участники, изменение и удаление плана, старые вызовы атрибутов, которые создают и перечисляют (su*Attribute*).
   /// </summary>
   internal partial class SuprSystem
   {
      /// <summary>
      /// Neither argument is read, and nothing in this body supplies the declared int result.
      /// </summary>
      public int suGetActorTypesForVersion( int inIDPlanTask, int inIdActor ) => Error.ThrowMethodNotSupported( "suGetActorTypesForVersion" );

      /// <summary>
      /// Plans are changed here by plan identifier. New plans and archiving go through suNewPlan
      /// and suSetPlanArchive in the planning part instead.
      /// </summary>
      public void suUpdatePlan( int inIDPlan, string stPlanName, string stDescription, int inActual ) => Error.ThrowMethodNotSupported( "suUpdatePlan" );

      public void suDeletePlan( int inIDPlan ) => Error.ThrowMethodNotSupported( "suDeletePlan" );

      /// <summary>
      /// The date arguments are typed object, like those of the working calls, but here nothing
      /// passes them through CheckNullableDateParameter.
      /// </summary>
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

      /// <summary>
      /// These plan readers return TableResult only in their signatures. For plan lists, use
      /// suGetPlanList, which filters by role, state and archive flag.
      /// </summary>
      public TableResult suGetPlan( int inIDPlan ) => Error.ThrowMethodNotSupported( "suGetPlan" );

      public TableResult suGetPlanVersion( int inIdPlanVersion ) => Error.ThrowMethodNotSupported( "suGetPlanVersion" );

      public TableResult suGetWorkerPlanVersions( int inIdUser, int inActorType, int inState ) => Error.ThrowMethodNotSupported( "suGetWorkerPlanVersions" );

      public TableResult suGetPlanTasks( int inIdPlanVersion ) => Error.ThrowMethodNotSupported( "suGetPlanTasks" );

      public TableResult suGetPlanActors( int inIdPlanVersion ) => Error.ThrowMethodNotSupported( "suGetPlanActors" );

      public void suRefreshPlanTask( int inIdPlanVersion ) => Error.ThrowMethodNotSupported( "suRefreshPlanTask" );

      public TableResult suGetPlans( int inIdActor, int inActual ) => Error.ThrowMethodNotSupported( "suGetPlans" );

      public TableResult suGetPlanVersions( int inIDPlan ) => Error.ThrowMethodNotSupported( "suGetPlanVersions" );

      public TableResult suGetPlanTask( int inIDPlanTask ) => Error.ThrowMethodNotSupported( "suGetPlanTask" );

      /// <summary>
      /// Creating and listing attributes is unsupported here. Deleting an attribute, and setting or
      /// deleting its values, are handled by suDeleteAttribute, suUpdateAttributeValue and
      /// suDeleteAttributeValue in the planning part.
      /// </summary>
      public object suNewAttribute( string name, int attrType ) => Error.ThrowMethodNotSupported( "suNewAttribute" );

      public object suUpdateAttribute( int attrId, string name, int attrType ) => Error.ThrowMethodNotSupported( "suUpdateAttribute" );

      public object suGetAttributeList() => Error.ThrowMethodNotSupported( "suGetAttributeList" );

      /// <summary>
      /// To store a task attribute value by name, use suUpdateTaskAttrValue in the attachments
      /// part, which takes the value as text.
      /// </summary>
      public object suNewAttributeValue( int taskId, string attrName, object Value, int valueType ) => Error.ThrowMethodNotSupported( "suNewAttributeValue" );

      public object suGetAttributeValueList() => Error.ThrowMethodNotSupported( "suGetAttributeValueList" );
   }
}
