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

      /// <summary> Строки поручений (длинное поле — описание). </summary>
      private Func<Welletec.Plm.DbAccess.IDbQuery, TableResult> TaskRows => MethodResultLongColumns( "_DESCRIPTION" );

      /// <summary> Имена атрибутов, значения которых добавляются столбцами, по одному в строке. </summary>
      private static string Attrs( string[] attrList ) => attrList is { Length: > 0 } ? string.Join( "\n", attrList ) : null;
   }
}
