using Welletec.Plm.AppServer.Common;
using Welletec.Plm.AppServer.Contracts;

namespace Welletec.Plm.AppServer.WorkFlow
{
   /// <summary> Вложения поручений, значения их атрибутов и история изменений. </summary>
   internal partial class SuprSystem
   {
      public int suNewTaskAttachment( int inIdTask, string txtURL, string stAttachmentName, int inType, int inIdObjects, int inIdAttachmentType ) =>
         DbLoodsmanSession.suNewTaskAttachment( db, inIdTask, txtURL, stAttachmentName, inType, inIdObjects, inIdAttachmentType );

      public void suUpdateTaskAttachment( int inIdTaskAttachment, string stAttachmentName ) =>
         DbLoodsmanSession.suChangeTaskAttachment( db, inIdTaskAttachment, stAttachmentName ?? "" );

      public void suDeleteTaskAttachment( int inIdTaskAttachment ) => DbLoodsmanSession.suChangeTaskAttachment( db, inIdTaskAttachment, null );

      public TableResult suGetTaskAttachments( int inIdTask ) => DbLoodsmanSession.suGetTaskAttachments<TableResult>( db, inIdTask, MethodResult );

      /// <summary> Значение атрибута поручения по имени атрибута (md_tasks.attributes). </summary>
      public void suUpdateTaskAttrValue( int taskId, string attrName, string value ) =>
         DbLoodsmanSession.suSetTaskAttrValue( db, taskId, attrName, value ?? "" );

      public void suDeleteTaskAttrValue( int taskId, string attrName ) => DbLoodsmanSession.suSetTaskAttrValue( db, taskId, attrName, null );

      public TableResult suGetTaskAttrValues( int taskId ) => suGetTasksAttrValues( [taskId], null );

      public TableResult suGetTasksAttrValues( int[] ids, int[] attrIds ) =>
         DbLoodsmanSession.suGetTasksAttrValues( db, ConvertEx.ToBigEndian( ids ?? [] ), attrIds is null ? null : ConvertEx.ToBigEndian( attrIds ),
            MethodResult );

      /// <summary>
      /// Изменения поручения (и его подзадач): _ACTION_TYPE 1 добавление, 2 изменение, 3 удаление; _CHANGED_SUBJ 1 свойства,
      /// 2 состояние, 3 удаление поручения, 4 исполнитель, 5 проверяющий, 6 подписчик, 7 вложение, 8 автор, 10 атрибут.
      /// </summary>
      public TableResult suGetTaskHistory( int inTaskID, int inWithSubtasks ) =>
         DbLoodsmanSession.suGetTaskHistory<TableResult>( db, inTaskID, inWithSubtasks, MethodResult );

      public TableResult suGetTaskHistoryContent( int inIDTaskHistory, int inChangedSubj ) =>
         DbLoodsmanSession.suGetTaskHistoryContent( db, inIDTaskHistory, inChangedSubj, MethodResultLongColumns( "_DESCRIPTION" ) );

      /// <summary> Удалённые поручения такими, какими они были при удалении. </summary>
      public TableResult suGetDeletedTasks() => DbLoodsmanSession.suGetDeletedTasks( db, MethodResultLongColumns( "_DESCRIPTION" ) );
   }
}
