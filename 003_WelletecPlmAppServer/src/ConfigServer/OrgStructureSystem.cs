using System;
using System.Data;
using Welletec.Plm.AppServer.Common;
using Welletec.Plm.AppServer.Contracts;
using Welletec.Plm.AppServer.Core;
using Welletec.Plm.AppServer.Service;
using Welletec.Plm.DbAccess;

namespace Welletec.Plm.AppServer.ConfigServer
{
   /// <summary>
   /// The org structure as the configuration edits it: units (departments), posts and their members, a user's
   /// status and photo. The workflow's OrgStructureSystem hands its changes on to it.
   /// </summary>
   internal class OrgStructureSystem : ServiceComponentBase
   {
      public OrgStructureSystem(DbSessionProvider dbSessionProvider) : base(dbSessionProvider)
      {
      }

      /// <summary>
      /// Makes the user a member of the post, for the given period (open when a date is null).
      /// </summary>
      public void AddPostMember(int UID, int role_id, DateTime? dateStart, DateTime? dateEnd)
      {
         db.CVI_AddPostMember(UID, role_id, dateStart, dateEnd);
      }

      public void DropPostMember(int UID, int role_id)
      {
         db.CVI_DropPostMember(UID, role_id);
      }

      /// <summary>
      /// Deletes the unit with its posts and sub-units.
      /// </summary>
      public void DelDepartment(int inId_Dep)
      {
         db.CVI_DelOrgUnit(inId_Dep);
      }

      public void DelRole(int inIdRole)
      {
         db.CVI_DelOrgUnit(inIdRole);
      }

      /// <summary>
      /// The tree of units, posts and users; each bit of ret_mode sets what it holds (see md_types.prGetDepartmentTree).
      /// </summary>
      public TableResult GetDepartmentTree(int ret_mode)
      {
         return db.CVI_GetDepartmentTree(ret_mode, MethodResult);
      }

      public TableResult GetInfoAboutDepartment(int id_dep)
      {
         return db.WFV_GetUnitProperties_0(id_dep).ExecuteReader(MethodResultSerializer.SerializeReader);
      }

      public TableResult GetInfoAboutPosition(int role_id)
      {
         return db.WFV_GetUnitProperties_1(role_id).ExecuteReader(MethodResultSerializer.SerializeReader);
      }

      public TableResult GetUserStatus(int ACTOR_ID)
      {
         return db.CVI_GetUserStatus(ACTOR_ID, MethodResult);
      }

      /// <summary>
      /// Creates a unit (dep_id null) or updates it; dep_id then holds its id. A unit without a parent is a head unit.
      /// </summary>
      public void InsUpdDepartment(string name, int? parentdep_id, string stDescription, string Code, string Phone, string WebPage, ref object dep_id)
      {
         dep_id = db.CVI_InsUpdOrgUnit(dep_id == null ? null : ConvertEx.CheckIntParameter(dep_id, nameof(dep_id)),
            parentdep_id == null ? 3 : 2, name, parentdep_id ?? 0, stDescription, Code, Phone, WebPage, null);
      }

      /// <summary>
      /// Creates a post of the unit (role_id null) or updates it; role_id then holds its id.
      /// </summary>
      public void InsUpdPosition(string name, string descr, int dep_id, string Code, int Leader, ref object role_id)
      {
         role_id = db.CVI_InsUpdOrgUnit(role_id == null ? null : ConvertEx.CheckIntParameter(role_id, nameof(role_id)),
            1, name, dep_id, descr, Code, null, null, Leader);
      }

      public void SetUserAvatar(int ACTOR_ID, byte[] photo)
      {
         db.CVI_SetUserAvatar(ACTOR_ID, photo);
      }

      public void SetUserStatus(int ACTOR_ID, int status)
      {
         db.CVI_SetUserStatus(ACTOR_ID, status);
      }

      public DataTable GetUsers()
      {
         return db.CVI_GetUsers<DataTable>(null, Result.Table);
      }

      /// <summary>
      /// The roles (user groups) of a user (ActorType 0, by its actor id) or of a post (1).
      /// </summary>
      public TableResult GetUserGroups(int inIdActor, int ActorType)
      {
         return db.CVI_GetActorRoles(inIdActor, ActorType, MethodResult);
      }
   }
}
