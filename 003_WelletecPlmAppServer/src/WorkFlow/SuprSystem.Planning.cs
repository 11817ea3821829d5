using System;
using System.Linq;
using System.Text.Json;
using Welletec.Plm.AppServer.Common;
using Welletec.Plm.AppServer.Contracts;
using Welletec.Plm.AppServer.Contracts.DTO.Workflow;

namespace Welletec.Plm.AppServer.WorkFlow
{
   /// <summary>
   /// Вид поручения, вехи и планы, трудозатраты, связи между поручениями, конфликты, шаблоны, связь с бизнес-процессами,
   /// поручения объектов, отчёты и старые вызовы атрибутов.
   /// </summary>
   internal partial class SuprSystem
   {
      /// <summary> Вид: 0 — поручение, 1 — веха (её плановое окончание — плановое начало), 2 — план. </summary>
      public void suChangeTaskKind( int taskId, int taskKind ) => DbLoodsmanSession.suChangeTaskKind( db, taskId, taskKind );

      /// <summary> Веха — точка во времени: без длительности, окончания и трудозатрат. </summary>
      public int suNewMilestone( int parentId, int childPos, string topic, object description, int authorId, DateTime planStartDate, object deadline,
         object startDate, int priority, int taskState, int calcDirection, int beginRestriction ) =>
         DbLoodsmanSession.suNewTask( db, parentId, childPos, topic, ConvertEx.CheckStringParameter( description, nameof( description ) ), authorId, 0,
            planStartDate, planStartDate, deadline.CheckNullableDateParameter( nameof( deadline ) ), 0, startDate.CheckNullableDateParameter( nameof( startDate ) ),
            null, priority, 0, taskState, calcDirection, beginRestriction, 0, 1 );

      public void suUpdateMilestone( int taskId, string topic, object description, int authorId, DateTime planStartDate, object deadline, int priority,
         int calcDirection, int beginRestriction ) =>
         DbLoodsmanSession.suUpdateMilestone( db, taskId, topic, ConvertEx.CheckStringParameter( description, nameof( description ) ), authorId,
            planStartDate, deadline.CheckNullableDateParameter( nameof( deadline ) ), priority, calcDirection, beginRestriction );

      /// <summary> Состояние вехи; достигнутая (выполнена, завершена) веха начинается и оканчивается в один момент. </summary>
      public void suSetStateMilestone( int inIdTask, int inTaskState, string Comment, int TaskReference ) =>
         DbLoodsmanSession.suSetStateMilestone( db, inIdTask, inTaskState, Comment, TaskReference );

      public void suSetActualDatesMilestone( int inIdTask, object dtStart ) =>
         DbLoodsmanSession.suSetActualDatesMilestone( db, inIdTask, dtStart.CheckNullableDateParameter( nameof( dtStart ) ) );

      /// <summary> План — поручение вида 2 (его подзадачи — задачи плана). </summary>
      public int suNewPlan( int parentId, int childPos, string stPlanName, string stDescription, int authorId, double planDuration, DateTime planStartDate,
         DateTime planFinishDate, object deadline, double duration, object startDate, object finishDate, int priority, int completion, int state,
         int calcDirection, int beginRestriction, int endRestriction ) =>
         DbLoodsmanSession.suNewTask( db, parentId, childPos, stPlanName, stDescription, authorId, planDuration, planStartDate, planFinishDate,
            deadline.CheckNullableDateParameter( nameof( deadline ) ), duration, startDate.CheckNullableDateParameter( nameof( startDate ) ),
            finishDate.CheckNullableDateParameter( nameof( finishDate ) ), priority, completion, state, calcDirection, beginRestriction, endRestriction, 2 );

      /// <summary> Помещает план в архив (extract false) или извлекает из него. </summary>
      public void suSetPlanArchive( int taskId, bool extract ) => DbLoodsmanSession.suSetPlanArchive( db, taskId, extract );

      /// <summary>
      /// Планы, в которых (в самом плане или его задаче) пользователь — автор, исполнитель или подписчик (отмеченные роли;
      /// ни одной — все планы), в состояниях stateList (пусто — любых); архивные — при showArchive 1.
      /// </summary>
      public TableResult suGetPlanList( int userId, short initiatorRole, short executorRole, short subscriberRole, int[] stateList, int showArchive, int mode ) =>
         DbLoodsmanSession.suGetPlanList( db, userId, initiatorRole, executorRole, subscriberRole, ConvertEx.ToBigEndian( stateList ?? [] ), showArchive,
            mode, TaskRows );

      /// <summary> Запись трудозатрат пользователя сессии; фактические трудозатраты поручения — сумма его записей. </summary>
      public int suNewTaskWork( int taskId, DateTime date, double work, string comment ) => DbLoodsmanSession.suNewTaskWork( db, taskId, date, work, comment );

      public void suUpdateTaskWork( int id, DateTime date, double work, string comment ) =>
         DbLoodsmanSession.suChangeTaskWork( db, id, date, work, comment, false );

      public void suDeleteTaskWork( int id ) => DbLoodsmanSession.suChangeTaskWork( db, id, null, 0, null, true );

      public TableResult suGetTaskWorkList( int taskId ) => DbLoodsmanSession.suGetTaskWorkList( db, taskId, MethodResult );

      /// <summary> Плановые трудозатраты; у вехи их нет. </summary>
      public void suSetPlanWork( int taskId, double planWork ) => DbLoodsmanSession.suSetWork( db, taskId, false, planWork );

      public void suSetActualWork( int taskId, double work ) => DbLoodsmanSession.suSetWork( db, taskId, true, work );

      /// <summary> Строка на каждое поручение, трудозатраты которого не установлены. </summary>
      public TableResult suSetActualWorkToTasks( int[] taskIds, double work ) =>
         DbLoodsmanSession.suSetActualWorkToTasks( db, ConvertEx.ToBigEndian( taskIds ?? [] ), work, MethodResult );

      /// <summary> Плановые даты, длительность и трудозатраты многих поручений; строка на каждое не изменённое (окончание раньше начала, ...). </summary>
      public TableResult suSetTaskPlanParameters( PlanParameter[] planParameters ) =>
         DbLoodsmanSession.suSetTaskPlanParameters( db, JsonSerializer.Serialize( ( planParameters ?? [] ).Select( p => new
         {
            id = p.TaskId, plan_start = p.PlanDateStart, plan_finish = p.PlanDateFinish, plan_duration = p.PlanDuration, plan_work = p.PlanWork
         } ) ), MethodResult );

      public void suSetTaskFixedProperty( int taskId, int fixedProperty ) => DbLoodsmanSession.suSetTaskFlag( db, taskId, "fixed_prop", fixedProperty );

      /// <summary> Признак конфликта по срокам у поручения (ответа нет). </summary>
      public object suSetTimeConflict( int inIdTask, int inFlag )
      {
         DbLoodsmanSession.suSetTaskFlag( db, inIdTask, "time_conflict", inFlag );
         return null;
      }

      public object suSetResourceConflict( int inIdTask, int inFlag )
      {
         DbLoodsmanSession.suSetTaskFlag( db, inIdTask, "resource_conflict", inFlag );
         return null;
      }

      /// <summary> Незавершённые поручения исполнителей поручения, плановые сроки которых пересекаются с его сроками. </summary>
      public TableResult suCheckResourceConflict( int inIdTask ) => DbLoodsmanSession.suCheckResourceConflict( db, inIdTask, TaskRows );

      /// <summary> Связь: последующее поручение следует за предшествующим; не между поручением и его подзадачей, не дважды, не по кругу. </summary>
      public int suNewLink( int priorTaskId, int succTaskId, int linkType, int lag, DateTime dtDateLag ) =>
         DbLoodsmanSession.suNewLink( db, priorTaskId, succTaskId, linkType, lag, dtDateLag );

      public void suUpdateLink( int linkId, int linkType, int lag, DateTime dtDateLag ) =>
         DbLoodsmanSession.suChangeLink( db, linkId, linkType, lag, dtDateLag, false );

      public void suDeleteLink( int linkId ) => DbLoodsmanSession.suChangeLink( db, linkId, 0, 0, null, true );

      /// <summary> direction 0 — последующие поручения, 1 — предшествующие, иначе те и другие; full 0 — прямые связи, иначе по цепочке. </summary>
      public TableResult suGetLinks( int taskId, int direction, int full, int mode, string[] attrList ) => suGetLinksAll( [taskId], direction, full, mode, attrList );

      /// <summary> Связи поручений (_DIRECTION 0 — к последующему, 1 — к предшествующему); mode 0 — без строк поручений. </summary>
      public TableResult suGetLinksAll( int[] taskIdList, int direction, int full, int mode, string[] attrList ) =>
         DbLoodsmanSession.suGetLinks( db, ConvertEx.ToBigEndian( taskIdList ?? [] ), direction, full, mode, Attrs( attrList ), TaskRows );

      /// <summary> 1, если одно из поручений — подзадача другого. </summary>
      public int suGetExistParent( int IdTaskPrior, int IdTaskSucc ) => DbLoodsmanSession.suGetExistParent( db, IdTaskPrior, IdTaskSucc );

      /// <summary> 1, если второе поручение уже следует за первым (по цепочке связей). </summary>
      public int suGetExistPrior( int IdTaskPrior, int IdTaskSucc ) => DbLoodsmanSession.suGetExistPrior( db, IdTaskPrior, IdTaskSucc );

      /// <summary> Шаблоны поручений — одно содержимое на базу; _ACCESS 1 — пользователь (администратор) может его изменить. </summary>
      public TableResult suGetTaskTemplatesInfo() => DbLoodsmanSession.suGetTaskTemplatesInfo( db, MethodResult );

      public TableResult suGetTaskTemplatesContent() => DbLoodsmanSession.suGetTaskTemplatesContent( db, MethodResult );

      public void suSetTaskTemplatesContent( byte[] content ) => DbLoodsmanSession.suSetTaskTemplatesContent( db, content );

      /// <summary> Связывает поручение с бизнес-процессом (WorkFlow BPSystem); процесс — не более чем с одним поручением. </summary>
      public void suBindWFProcess( int inTaskID, int inBPID ) => DbLoodsmanSession.suBindWFProcess( db, inTaskID, inBPID );

      /// <summary> Снимает связь; идентификатор процесса, который был связан (0 — не было). </summary>
      public int suUnbindWFProcess( int inTaskID ) => DbLoodsmanSession.suUnbindWFProcess( db, inTaskID );

      /// <summary> Как запускать процесс поручения: режим, типовой маршрут, объект, точка запуска. </summary>
      public void suSetWFProcessParams( int inTaskID, int inStartMode, int inTBP_ID, int inPDMobjectID, int inStartPoint ) =>
         DbLoodsmanSession.suSetWFProcessParams( db, inTaskID, inStartMode, inTBP_ID, inPDMobjectID, inStartPoint );

      /// <summary> Поручение, связанное с процессом (0 — нет). </summary>
      public object suGetRelatedTask( int inBP_ID ) => DbLoodsmanSession.suGetRelatedTask( db, inBP_ID );

      /// <summary> Поручения с вложениями объектов objectList (идентификаторы через запятую); mode 0 — поля поручения, 1 — с людьми и отметками. </summary>
      public TableResult suGetTasksByObjects( string objectList, int mode ) => DbLoodsmanSession.suGetTasksByObjects( db, objectList, mode, TaskRows );

      public TableResult suGetTasksByObjectID( int inIDobject, int inMode ) => suGetTasksByObjects( inIDobject.ToString(), inMode );

      /// <summary>
      /// Поручения пользователя в аспекте userAspect (1 исполнитель, 2 автор, 3 подписчик, 4 проверяющий, иначе любой), дата которых
      /// rangeParam (1 плановое начало, 2 плановое окончание, 3 начало, 4 окончание, 5 срок; иначе без отбора) — между rangeStart и rangeEnd.
      /// </summary>
      public TableResult suGetTasksEx( int userId, int userAspect, int[] stateList, int rangeParam, object rangeStart, object rangeEnd, int mode, string[] attrList ) =>
         DbLoodsmanSession.suGetTasksEx( db, userId, userAspect, ConvertEx.ToBigEndian( stateList ?? [] ), rangeParam,
            rangeStart.CheckNullableDateParameter( nameof( rangeStart ) ), rangeEnd.CheckNullableDateParameter( nameof( rangeEnd ) ), mode, Attrs( attrList ), TaskRows );

      /// <summary> Поручения (под taskIdList, исполнители и авторы — идентификаторы через запятую), плановые сроки которых пересекают период. </summary>
      public TableResult suTasksPlansByPeriod( int[] taskIdList, object dtBegin, object dtEnd, string stWorkers, string stAuthors ) =>
         Report( 1, taskIdList, dtBegin, dtEnd, stWorkers, stAuthors );

      /// <summary> Не начатые поручения, плановое начало которых наступило. </summary>
      public TableResult suNotStartedTasks( int[] taskIdList, string stWorkers, string stAuthors ) => Report( 2, taskIdList, null, null, stWorkers, stAuthors );

      /// <summary> Просроченные: плановое окончание в периоде, окончены позже или не окончены к сроку. </summary>
      public TableResult suOverdueTasks( int[] taskIdList, object dtBegin, object dtEnd, string stWorkers, string stAuthors ) =>
         Report( 3, taskIdList, dtBegin, dtEnd, stWorkers, stAuthors );

      /// <summary> Загрузка: поручения периода в состояниях stStates исполнителей с загрузкой не меньше inMinWorkLoad; суммарные и вехи — по запросу. </summary>
      public TableResult suGetUserWorkLoad( int[] taskIdList, object dtBegin, object dtEnd, string stStates, string stWorkers, string stAuthors,
         int inUseWorkload, int inMinWorkLoad, sbyte inRetSummary, sbyte inRetMilestone ) =>
         Report( 4, taskIdList, dtBegin, dtEnd, stWorkers, stAuthors, stStates, inUseWorkload, inMinWorkLoad, inRetSummary, inRetMilestone );

      /// <summary> Атрибут задания удаляется из описаний атрибутов (md_tasks.attributes) со всеми значениями. </summary>
      public void suDeleteAttribute( int attrId ) => DbLoodsmanSession.suDeleteTaskAttribute( db, attrId );

      /// <summary> Значение атрибута attrId (0 — по имени attrName) поручения; значение хранится текстом, строка значения одна на атрибут поручения. </summary>
      public void suUpdateAttributeValue( int taskId, int attrId, int attrValueId, string attrName, object Value, int valueType ) =>
         DbLoodsmanSession.suUpdateAttributeValue( db, taskId, attrId, attrName, Value?.ToString() );

      public void suDeleteAttributeValue( int attrValueId ) => DbLoodsmanSession.suDeleteAttributeValue( db, attrValueId );

      private TableResult Report( int kind, int[] ids, object begin, object end, string workers, string authors, string states = null, int useWorkload = 0,
         int minWorkLoad = 0, int retSummary = 0, int retMilestone = 0 ) =>
         DbLoodsmanSession.suTasksReport( db, kind, ConvertEx.ToBigEndian( ids ?? [] ), begin.CheckNullableDateParameter( nameof( begin ) ),
            end.CheckNullableDateParameter( nameof( end ) ), workers, authors, states, useWorkload, minWorkLoad, retSummary, retMilestone, TaskRows );
   }
}
