using System;
using System.Linq;
using Welletec.Plm.AppServer.Common;
using Welletec.Plm.AppServer.Contracts;
using Welletec.Plm.AppServer.Contracts.DTO.Workflow;

namespace Welletec.Plm.AppServer.WorkFlow
{
   /// <summary> Поручения: создание, изменение, удаление, состояния и дерево (WBS). </summary>
   internal partial class SuprSystem
   {
      /// <summary> Новое поручение под parentId (0 — проект) на место childPos среди подзадач (0 — последним). </summary>
      public int suNewTask( int parentId, int childPos, string topic, object description, int authorId, double planDuration,
         DateTime planStartDate, DateTime planFinishDate, object deadline, double duration, object startDate, object finishDate,
         int priority, int completion, int taskState, int calcDirection, int beginRestriction, int endRestriction ) =>
         DbLoodsmanSession.suNewTask( db, parentId, childPos, topic, ConvertEx.CheckStringParameter( description, nameof( description ) ), authorId,
            planDuration, planStartDate, planFinishDate, deadline.CheckNullableDateParameter( nameof( deadline ) ), duration,
            startDate.CheckNullableDateParameter( nameof( startDate ) ), finishDate.CheckNullableDateParameter( nameof( finishDate ) ),
            priority, completion, taskState, calcDirection, beginRestriction, endRestriction );

      public void suUpdateTask( int taskId, string topic, object description, int authorId, double planDuration, DateTime planStartDate,
         DateTime planFinishDate, object deadline, int priority, int completion, int calcDirection, int beginRestriction, int endRestriction ) =>
         DbLoodsmanSession.suUpdateTask( db, taskId, topic, ConvertEx.CheckStringParameter( description, nameof( description ) ), authorId,
            planDuration, planStartDate, planFinishDate, deadline.CheckNullableDateParameter( nameof( deadline ) ), priority, completion,
            calcDirection, beginRestriction, endRestriction );

      public void suUpdateTaskProps( int taskId, string topic, object description, int authorId, object deadline, int priority,
         int calcDirection, int beginRestriction, int endRestriction ) =>
         DbLoodsmanSession.suUpdateTaskProps( db, taskId, topic, ConvertEx.CheckStringParameter( description, nameof( description ) ), authorId,
            deadline.CheckNullableDateParameter( nameof( deadline ) ), priority, calcDirection, beginRestriction, endRestriction );

      public void suSetTaskCompletion( int taskId, int completion ) => DbLoodsmanSession.suSetTaskCompletion( db, taskId, completion );

      /// <summary> Удаляет поручение с подзадачами или передаёт их его родителю (_INID, _INIDPARENT, _SIGN: 1 удалено, 0 передано). </summary>
      public TableResult suDeleteTask( int taskId, bool withSubTasks = false ) =>
         DbLoodsmanSession.suDeleteTask<TableResult>( db, taskId, withSubTasks, MethodResult );

      /// <summary> mode 1 — поля поручения, 2 — с исполнителем, проверяющим, счётчиками и отметками пользователя сессии. </summary>
      public TableResult suGetTask( int taskId, int mode, string[] attrList = null ) => suGetTasks( [taskId], mode, attrList );

      public TableResult suGetTasks( int[] taskIdList, int mode, string[] attrList = null ) =>
         DbLoodsmanSession.suGetTasks( db, ConvertEx.ToBigEndian( taskIdList ?? [] ), mode, Attrs( attrList ), TaskRows );

      /// <summary> direction 0 — подзадачи, иначе — родители; full 0 — один уровень, иначе все. </summary>
      public TableResult suGetWBS( int taskId, int direction, int full, int mode, string[] attrList = null ) =>
         DbLoodsmanSession.suGetWBS( db, taskId, direction, full, mode, Attrs( attrList ), TaskRows );

      /// <summary>
      /// Состояние: 2 (в процессе) начинает поручение, 4 и 8 (выполнено) завершают его; duration (0 — прежняя) — длительность;
      /// TaskReference — поручение, изменение которого его вызвало.
      /// </summary>
      public void suSetState( int taskId, int state, int duration, string Comment, int TaskReference = 0 ) =>
         DbLoodsmanSession.suSetState( db, taskId, state, duration, Comment, TaskReference );

      /// <summary> Строка на каждое поручение, состояние которого не установлено (_ERROR_CODE 1, _ERROR_MESSAGE). </summary>
      public TableResult suSetTasksStates( TaskAndState[] tasksAndStates )
      {
         tasksAndStates ??= [];
         return DbLoodsmanSession.suSetTasksStates<TableResult>( db, ConvertEx.ToBigEndian( tasksAndStates.Select( t => t.TaskId ).ToArray() ),
            ConvertEx.ToBigEndian( tasksAndStates.Select( t => (int)t.TaskState ).ToArray() ), MethodResult );
      }

      /// <summary> Переносит поручение под parentId (0 — отдельным проектом) на место childPos (0 — последним); не под себя и не под свои подзадачи. </summary>
      public void suUpdateWBS( int parentId, int childId, int childPos ) => DbLoodsmanSession.suUpdateWBS( db, parentId, childId, childPos );

      public void suSetPlanDates( int taskId, DateTime planStartDate, DateTime planFinishDate, double planDuration ) =>
         DbLoodsmanSession.suSetDates( db, taskId, false, planStartDate, planFinishDate, planDuration );

      /// <summary> Фактические даты и длительность; пустое значение оставляет прежнее. </summary>
      public void suSetActualDates( int inIdTask, object dtStart, object dtFinish, object inDuration ) =>
         DbLoodsmanSession.suSetDates( db, inIdTask, true, dtStart.CheckNullableDateParameter( nameof( dtStart ) ),
            dtFinish.CheckNullableDateParameter( nameof( dtFinish ) ), ConvertEx.CheckNullableDoubleParameter( inDuration, nameof( inDuration ) ) );

      /// <summary> Свойства многих поручений (пустое значение оставляет прежнее); строка на каждое, которое не изменено. </summary>
      public TableResult suUpdatePropsToTasks( int[] taskIds, string topic, string description, int? authorId, int? priority, int? calcDirection,
         int? beginRestriction, int? endRestriction ) =>
         ChangeTasks( 4, taskIds, authorId, topic: topic, description: description, priority: priority, calcDirection: calcDirection,
            beginRestriction: beginRestriction, endRestriction: endRestriction );

      public TableResult suUpdateAttrValueToTasks( int[] taskIds, string attrName, string value ) =>
         ChangeTasks( 5, taskIds, null, name: attrName, value: value ?? "" );

      /// <summary>
      /// Изменение многих поручений (kind: 1 исполнитель, 2 проверяющий, 3 подписчики, 4 свойства, 5 значение атрибута);
      /// строка на каждое поручение (и подписчика), изменение которого не удалось (_ERROR_CODE 1, _ERROR_MESSAGE).
      /// </summary>
      private TableResult ChangeTasks( int kind, int[] taskIds, int? actorId, bool? isTrusted = null, int? workLoad = null, bool? takeWorkLoad = null,
         int[] actors = null, int[] flags = null, string topic = null, string description = null, int? priority = null, int? calcDirection = null,
         int? beginRestriction = null, int? endRestriction = null, string name = null, string value = null ) =>
         DbLoodsmanSession.suChangeTasks<TableResult>( db, kind, ConvertEx.ToBigEndian( taskIds ?? [] ), actorId, isTrusted, workLoad, takeWorkLoad,
            ConvertEx.ToBigEndian( actors ?? [] ), ConvertEx.ToBigEndian( flags ?? [] ), topic, description, priority, calcDirection,
            beginRestriction, endRestriction, name, value, MethodResult );

      /// <summary> Строки поручений (длинное поле — описание). </summary>
      private Func<Welletec.Plm.DbAccess.IDbQuery, TableResult> TaskRows => MethodResultLongColumns( "_DESCRIPTION" );

      /// <summary> Имена атрибутов, значения которых добавляются столбцами, по одному в строке. </summary>
      private static string Attrs( string[] attrList ) => attrList is { Length: > 0 } ? string.Join( "\n", attrList ) : null;
   }
}
