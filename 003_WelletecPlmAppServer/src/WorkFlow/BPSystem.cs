using Welletec.Plm.AppServer.Contracts.WorkFlow;
using Welletec.Plm.AppServer.Core;
using Welletec.Plm.AppServer.Service;

namespace Welletec.Plm.AppServer.WorkFlow
{
   /// <summary>
   /// Бизнес-процессы (маршруты): их создание, сведения о них, документы, участники и запуск.
   /// </summary>
   internal partial class BPSystem : ServiceComponentBase, IBPContract
   {
      public BPSystem( DbSessionProvider dbSessionProvider, IHttpContextAccessor httpContextAccessor )
         : base( dbSessionProvider, httpContextAccessor )
      {
      }
   }
}
