using Welletec.Plm.AppServer.Common;
using Welletec.Plm.AppServer.Contracts;
using Welletec.Plm.AppServer.Contracts.WorkFlow;
using Welletec.Plm.AppServer.Core;
using Welletec.Plm.AppServer.Service;

namespace Welletec.Plm.AppServer.WorkFlow
{
   /// <summary>
   /// Навигатор: счётчики не полученных пользователем сессии задач. Этапы бизнес-процессов, назначенные ему
   /// (самому или его роли процесса), и поручения (Supr), которые он исполняет, считаются, пока он не отметит их полученными.
   /// </summary>
   internal class NavigatorSystem : ServiceComponentBase, INavigatorContract
   {
      public NavigatorSystem( DbSessionProvider dbSessionProvider )
         : base( dbSessionProvider )
      {
      }

      /// <summary> Отмечает поручения (Supr), которые пользователь сессии исполняет или проверяет, полученными; inMode — значение отметки. </summary>
      public void SetReceivedTasks( int[] vaTaskList, int inMode ) =>
         DbLoodsmanSession.WFV_SetReceivedTasks( db, ConvertEx.ToBigEndian( vaTaskList ?? [] ), inMode );

      /// <summary> inMode: 0 все задачи, 1 поручения, 2 этапы бизнес-процессов; строка на вид задач (_TASK_TYPE, _QUANTITY). </summary>
      public TableResult GetUnreceivedTasksQuant( int inMode ) =>
         DbLoodsmanSession.WFV_GetUnreceivedTasksQuant<TableResult>( db, inMode, MethodResult );

      /// <summary> Отмечает этапы полученными пользователем сессии; inMode — значение отметки (0 снимает её). </summary>
      public void SetReceivedStages( int[] vaStagesList, int inMode ) =>
         DbLoodsmanSession.WFV_SetReceivedStages( db, ConvertEx.ToBigEndian( vaStagesList ?? [] ), inMode );

      public TableResult GetUnreceivedLettersQuant( int inChannel ) => Error.ThrowMethodNotSupported( "GetUnreceivedLettersQuant" );

      public TableResult GetIncomingTasksWarnings( int inMode ) => Error.ThrowMethodNotSupported( "GetIncomingTasksWarnings" );

      public TableResult GetOutcomingTasksWarnings() => Error.ThrowMethodNotSupported( "GetOutcomingTasksWarnings" );

      public TableResult GetBProcessesWarnings( int inMode ) => Error.ThrowMethodNotSupported( "GetBProcessesWarnings" );
   }
}
