using System.Collections.Generic;
using System.Linq;
using Welletec.Plm.AppServer.Common;
using Welletec.Plm.AppServer.Notification;
using Welletec.Plm.DbAccess;

namespace Welletec.Plm.AppServer.WorkFlow
{
   /// <summary>
   /// The workflow's notifications.
   /// </summary>
   internal partial class NotificationSystem
   {
      /// <summary>
      /// The recipients of an event among the users given with their roles: a user keeps the roles that the notify
      /// settings of the code notify and that he does not ignore; a user left with none is not a recipient.
      /// bpId and taskId name the process and task of the event (0 for a note); the process's own participants
      /// are the callers' to give in usersAndRoles.
      /// </summary>
      public static List<DtoWFV_GetUsersAndRolesForNotify> GetUsersAndRolesForNotify(DbSession db, WFNotifyCode code, int bpId, int taskId,
         List<(int, TBPRoles)> usersAndRoles)
      {
         var users = ConvertEx.ToBigEndian(usersAndRoles.SelectMany(x => new[] { x.Item1, (int)x.Item2 }).ToArray());
         return db.WFV_GetUsersAndRolesForNotify((int)code, users, Result.List);
      }
   }
}
