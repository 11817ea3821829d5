using System;
using Welletec.Plm.AppServer.Common;
using Welletec.Plm.AppServer.Contracts;
using Welletec.Plm.AppServer.Contracts.WorkFlow;
using Welletec.Plm.AppServer.Core;
using Welletec.Plm.AppServer.Service;

namespace Welletec.Plm.AppServer.WorkFlow
{
   /// <summary>
   /// Типовые бизнес-процессы (шаблоны маршрутов) в дереве групп и права на них: право (1 использование, 2 использование
   /// и редактирование) дают должности, ОП или роли; элемент берёт права своей группы, пока не настроен сам (inRightDrv 0).
   /// Тип элемента (inItemType): 0 группа, 1 типовой процесс.
   /// </summary>
   internal class TBPSystem : ServiceComponentBase, ITBPContract
   {
      public TBPSystem( DbSessionProvider dbSessionProvider )
         : base( dbSessionProvider )
      {
      }

      public void ChangeStateTypicalProcess( int inIdTypicalBp, int inState ) =>
         DbLoodsmanSession.WFV_ChangeStateTypicalProcess( db, inIdTypicalBp, inState );

      /// <summary> Уровень права пользователя (по его коду актора) на типовой процесс. </summary>
      public object GetActorRightOnBP( int inIdTypical, int inIdActor ) =>
         DbLoodsmanSession.WFV_GetActorRightOnBP( db, inIdTypical, inIdActor );

      /// <summary> inRetMode: 0 должности, ОП и роли с правами на группу; 1 пользователи, которых они охватывают. </summary>
      public TableResult GetListRightOnTBPGroup( int inRetMode, int inIdGroup ) =>
         DbLoodsmanSession.WFV_GetListRightOnTBPItem<TableResult>( db, inIdGroup, 0, inRetMode, MethodResult );

      public TableResult GetInfoAboutTBPGroup( int inIdGroup ) =>
         DbLoodsmanSession.WFV_GetInfoAboutTBPGroup<TableResult>( db, inIdGroup, MethodResult );

      /// <summary> Удаляет группу вместе с вложенными группами и типовыми процессами в них. </summary>
      public void DelTBPGroup( int inIdGroup ) => DbLoodsmanSession.WFV_DelTBPGroup( db, inIdGroup );

      public object CreateTBPCopy( int inIdGroup, string stRouteName, int inIdSourceRoute ) => Error.ThrowMethodNotSupported( "CreateTBPCopy" );

      /// <summary> inRetMode: 0 всё; 1 разрешённые к использованию типовые процессы; 2 они и группы, доступные пользователю сессии. </summary>
      public TableResult GetTBPGroupChildItems( int inIdGroup, int inRetMode ) =>
         DbLoodsmanSession.WFV_GetTBPGroupChildItems<TableResult>( db, inIdGroup, inRetMode, MethodResult );

      public TableResult GetInfoAboutTBP( int inIdRoute ) =>
         DbLoodsmanSession.WFV_GetInfoAboutTBP<TableResult>( db, inIdRoute, MethodResult );

      public void SetTBPRightDrv( int inIdTBP, int inRightDrv ) => Error.ThrowMethodNotSupported( "SetTBPRightDrv" );

      public void SetTBPItemRightDrv( int inIdItem, int inItemType, int inRightDrv ) =>
         DbLoodsmanSession.WFV_SetTBPItemRightDrv( db, inIdItem, inItemType, inRightDrv );

      public TableResult GetListRightOnWF( int inMode ) => Error.ThrowMethodNotSupported( "GetListRightOnWF" );

      public void SetRightOnWF( int inIdActor, int inAccessLevel, int inRightEditCalendar ) => Error.ThrowMethodNotSupported( "SetRightOnWF" );

      /// <summary> inMode: 0 должности, ОП и роли с правами на типовой процесс; 1 пользователи, которых они охватывают. </summary>
      public TableResult GetListRightOnTypicalProcess( int inMode, int inIdTypicalBp ) =>
         DbLoodsmanSession.WFV_GetListRightOnTBPItem<TableResult>( db, inIdTypicalBp, 1, inMode, MethodResult );

      public void MoveItemIntoTBPGroup( int inIdItem, int inItemType, int inIdGroup ) => Error.ThrowMethodNotSupported( "MoveItemIntoTBPGroup" );

      public void DeleteRightOnWF( int inIdActor ) => Error.ThrowMethodNotSupported( "DeleteRightOnWF" );

      public void SetRightOnTypicalProcess( int inIdTypicalBp, int inIdActor, int inAccessLevel ) =>
         Error.ThrowMethodNotSupported( "SetRightOnTypicalProcess" );

      /// <summary> Типовые процессы с правами пользователя сессии на каждый; режим один — 0. </summary>
      public TableResult GetTypicalProcessList( int inMode ) =>
         inMode == 0
            ? DbLoodsmanSession.WFV_GetTypicalProcessList<TableResult>( db, MethodResult )
            : Error.ThrowNotSupportedMode( inMode );

      public void GrantTBPItemAccess( int inIdItem, int inItemType, int inIdActor, int inAccessLevel ) =>
         Error.ThrowMethodNotSupported( "GrantTBPItemAccess" );

      public object GetXMLImageOnTypicalProcess( int inID_Route, int inID_TypicalRoute ) => Error.ThrowMethodNotSupported( "GetXMLImageOnTypicalProcess" );

      public void RevokeTBPItemAccess( int inIdItem, int inItemType, int inIdActor ) => Error.ThrowMethodNotSupported( "RevokeTBPItemAccess" );

      public void InsUpdTypicalProc( object stTPName, object inRightDrv, object inIdGroup, ref object inIdTP ) =>
         Error.ThrowMethodNotSupported( "InsUpdTypicalProc" );

      public void DelTypicalProc( int inIdTP ) => DbLoodsmanSession.WFV_DelTypicalProc( db, inIdTP );

      /// <summary> Создаёт типовой процесс пользователя сессии в группе (0 — верхний уровень); флаги — 0 или 1. </summary>
      public object CreateTypicalProcess( object stName, object inInheritedRights, object inIdGroup, object boAutoNamed, object boEnabled )
      {
         var idGroup = Convert.ToInt32( inIdGroup );
         return DbLoodsmanSession.WFV_CreateTypicalProcess( db, Convert.ToString( stName ), Convert.ToInt32( inInheritedRights ), idGroup,
               Convert.ToInt32( boAutoNamed ), Convert.ToInt32( boEnabled ) )
            ?? Error.ThrowTBPGroupNotFound( idGroup );
      }

      /// <summary> Не переданное (null) значение остаётся прежним. </summary>
      public void UpdateTypicalProcess( int inIDProcess, object stName, object inInheritedRights, object inIdGroup, object boAutoNamed, object boEnabled ) =>
         DbLoodsmanSession.WFV_UpdateTypicalProcess( db, inIDProcess, stName == null ? null : Convert.ToString( stName ), ToInt( inInheritedRights ),
            ToInt( inIdGroup ), ToInt( boAutoNamed ), ToInt( boEnabled ) );

      /// <summary> Собственное право элемента для должности (inActorType 1), ОП (2) или роли (3); уровень 0 его снимает. </summary>
      public void SetTBPAccessLevel( int inIdItem, int inItemType, int inIdActor, int inActorType, int inAccessLevel ) =>
         DbLoodsmanSession.WFV_SetTBPAccessLevel( db, inIdItem, inItemType, inIdActor, inActorType, inAccessLevel );

      public object AddTBPGroup( int inIdParent, string stGroupName, int inRightDrv ) =>
         DbLoodsmanSession.WFV_AddTBPGroup( db, inIdParent, stGroupName, inRightDrv ) ?? Error.ThrowTBPGroupNotFound( inIdParent );

      public void UpdateTBPGroup( int inIdGroup, string stGroupName, int inRightDrv ) =>
         DbLoodsmanSession.WFV_UpdateTBPGroup( db, inIdGroup, stGroupName, inRightDrv );

      public void DeleteRightOnTBP( int inIdTBP, int inIdActor ) => Error.ThrowMethodNotSupported( "DeleteRightOnTBP" );

      public TableResult GetTBPTree() => Error.ThrowMethodNotSupported( "GetTBPTree" );

      /// <summary> Типовые процессы, этапы которых исполняет должность с этой ролью. </summary>
      public TableResult GetTBPForRole( int userGroupId ) =>
         DbLoodsmanSession.WFV_GetTBPForActor<TableResult>( db, null, userGroupId, MethodResult );

      /// <summary> Типовые процессы, этапы которых исполняет должность. </summary>
      public TableResult GetTBPForPosition( int positionId ) =>
         DbLoodsmanSession.WFV_GetTBPForActor<TableResult>( db, positionId, null, MethodResult );

      private static int? ToInt( object value ) => value == null ? null : Convert.ToInt32( value );
   }
}
