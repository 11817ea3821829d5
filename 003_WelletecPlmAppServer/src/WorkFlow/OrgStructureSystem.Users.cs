using System.Data;
using Welletec.Plm.AppServer.Contracts;

namespace Welletec.Plm.AppServer.WorkFlow
{
   /// <summary>
   /// What the contract asks of OrgStructureSystem beyond OrgStructureSystem.cs: the users and the roles of an actor,
   /// read from the configuration's org structure as the other members do.
   /// </summary>
   internal partial class OrgStructureSystem
   {
      public DataTable GetUsers()
      {
         return this.ConfigOrgStructure.GetUsers();
      }

      /// <summary>
      /// The roles (user groups) of a user (inMode 0, inId its actor id) or of a post (inMode 1).
      /// </summary>
      public TableResult GetUserGroups(int inId, int inMode)
      {
         return this.ConfigOrgStructure.GetUserGroups(inId, inMode);
      }
   }
}
