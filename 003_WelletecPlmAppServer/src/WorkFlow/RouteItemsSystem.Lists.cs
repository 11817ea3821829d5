using Welletec.Plm.AppServer.Common;
using Welletec.Plm.AppServer.Contracts;

namespace Welletec.Plm.AppServer.WorkFlow
{
   /// <summary> Схема процесса, списки задач пользователя, визы, атрибуты этапов и автооперации. </summary>
   internal partial class RouteItemsSystem
   {
      /// <summary> Стрелки процесса (_PREV_ITEM_ID: 0 — от начала процесса, _ITEM_ID, _TYPE). </summary>
      public TableResult GetItemSequenceOnBP( int inIdRoute ) => DbLoodsmanSession.WFV_GetItemSequenceOnBP( db, inIdRoute, MethodResult );

      /// <summary> Элементы процесса по порядку добавления, с номерами. </summary>
      public TableResult GetRouteItems( int inIdRoute ) => DbLoodsmanSession.WFV_GetRouteItems( db, inIdRoute, 0, MethodResult );

      public TableResult GetStagesOfBP( int inIdRoute ) => DbLoodsmanSession.WFV_GetRouteItems( db, inIdRoute, 0, MethodResult );

      /// <summary> Дерево элементов: все они — в самом процессе (контейнер 0); inMode 1 — только актуальные. </summary>
      public TableResult GetRouteTree( int inID_Route, int inMode ) => DbLoodsmanSession.WFV_GetRouteItems( db, inID_Route, inMode, MethodResult );

      /// <summary> Контейнеры процесса (элементы типа 8; программа их не создаёт). </summary>
      public TableResult GetInfoAboutContainers( int inID_Route, int inMode ) =>
         DbLoodsmanSession.WFV_GetInfoAboutContainers( db, inID_Route, inMode, MethodResult );

      /// <summary> Задачи исполнителя в процессах любого состояния; inRetMode: 0 невыполненные, 1 выполненные, 2 все. </summary>
      public TableResult GetTaskListForActor( int inIdActor, int inRetMode ) => GetTaskListForUser( inIdActor, 2, 15, inRetMode );

      public TableResult GetCompletedTaskListForActor( int inIdActor ) => GetTaskListForActor( inIdActor, 1 );

      /// <summary>
      /// Задачи пользователя: inUserRoleMask 1 — в его процессах, 2 — его как исполнителя; inProcessStateMask — состояния
      /// процессов (1 новый, 2 активный, 4 приостановлен, 8 завершён); inStageStateMode 0 невыполненные, 1 выполненные, 2 все.
      /// </summary>
      public TableResult GetTaskListForUser( int inIdUser, sbyte inUserRoleMask, sbyte inProcessStateMask, int inStageStateMode ) =>
         DbLoodsmanSession.WFV_GetTaskListForUser( db, inIdUser, inUserRoleMask, inProcessStateMask, inStageStateMode, MethodResult );

      /// <summary> Элементы, к которым ведут обратные стрелки элемента. </summary>
      public TableResult GetListStageToWhichPossibleReturn( int inID_Operation ) =>
         DbLoodsmanSession.WFV_GetNextPrevItems( db, inID_Operation, null, true, 1, MethodResult );

      /// <summary> Решения по выполненным элементам, предшествующим данному. </summary>
      public TableResult GetPreviousVisas( int inID_Operation ) => DbLoodsmanSession.WFV_GetPreviousVisas( db, inID_Operation, MethodResult );

      /// <summary> Значение атрибута задания (по имени) у этапа. </summary>
      public void SetStageAttrValue( int stageId, string attrName, string attrValue, int checkAccess ) =>
         DbLoodsmanSession.WFV_SetStageAttrValue( db, stageId, attrName, attrValue ?? "" );

      public void DelStageAttrValue( int stageId, string attrName, int checkAccess ) =>
         DbLoodsmanSession.WFV_SetStageAttrValue( db, stageId, attrName, null );

      public TableResult GetStageAttrValues( int stageId ) => GetStagesAttrValues( [stageId] );

      /// <summary> Что прикреплено к этапам: объект их процесса, документы процесса, документы самого этапа. </summary>
      public TableResult GetStageAttachedObjectKinds( int[] stageIds ) =>
         DbLoodsmanSession.WFV_GetStageAttachedObjectKinds( db, ConvertEx.ToBigEndian( stageIds ?? [] ), MethodResult );

      /// <summary> Значения атрибутов этапов; attrIds null — всех атрибутов. </summary>
      public TableResult GetStagesAttrValues( int[] stageIds, int[] attrIds = null ) =>
         DbLoodsmanSession.WFV_GetStagesAttrValues( db, ConvertEx.ToBigEndian( stageIds ?? [] ), attrIds is null ? null : ConvertEx.ToBigEndian( attrIds ),
            MethodResult );

      /// <summary> Добавляет (inIdOperInst пуст) или изменяет автооперацию процесса inIdProc; inIsWait — ожидание. </summary>
      public void InsUpdOpInstance( int inIdOperDescr, int inIsWait, object stVariables, int inIdProc, ref object inIdOperInst ) =>
         inIdOperInst = DbLoodsmanSession.WFV_InsUpdOpInstance( db, inIdOperDescr, inIsWait, stVariables?.ToString(), inIdProc,
            inIdOperInst.CheckNullableIntParameter( nameof( inIdOperInst ) ) );

      /// <summary> Автооперация процесса с её описанием. </summary>
      public TableResult GetInfoAboutOperation( int inIdOper ) => DbLoodsmanSession.WFV_GetInfoAboutOperation( db, inIdOper, null, MethodResult );

      /// <summary> Описание автооперации. </summary>
      public TableResult GetOperInstDescr( int inIdAutoOp ) => DbLoodsmanSession.WFV_GetInfoAboutOperation( db, null, inIdAutoOp, MethodResult );

      /// <summary> Ожидания в работе (3) в идущих процессах (_ID_ITEM, _ID_ROUTE). </summary>
      public TableResult GetActiveOperWaitList() => DbLoodsmanSession.WFV_GetActiveOperWaitList( db, MethodResult );
   }
}
