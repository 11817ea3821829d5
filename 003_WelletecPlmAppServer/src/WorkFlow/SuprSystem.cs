using Welletec.Plm.AppServer.Common;
using Welletec.Plm.AppServer.Contracts.WorkFlow;
using Welletec.Plm.AppServer.Core;
using Welletec.Plm.AppServer.Service;

namespace Welletec.Plm.AppServer.WorkFlow
{
   /// <summary>
   /// Supervision of tasks and plans: the session's list of ids that its queries read; the tasks (SuprSystem.*.cs,
   /// Database/workflowsupr.sql).
   /// </summary>
   internal partial class SuprSystem : ServiceComponentBase, ISuprContract
   {
      public SuprSystem(DbSessionProvider dbSessionProvider) : base(dbSessionProvider)
      {
      }

      /// <summary>
      /// Loads the ids into the session's id list, in place of the ids loaded before.
      /// </summary>
      public void LoadSuprIdTable(int[] ids)
      {
         db.suLoadSuprIdTable(ConvertEx.ToBigEndian(ids ?? []));
      }
   }
}
