namespace Welletec.Plm.AppServer.Notification
{
   /// <summary>
   /// An executor of a task: a user, or all the users of a role (post) or of a user group.
   /// </summary>
   public class ExecutorInfo
   {
      public int? UserId { get; set; }

      public int? RoleId { get; set; }

      public int? GroupId { get; set; }
   }
}
