/*
 * Serves the workflow notification generator through IWFNotifyDataProvider by running stored
 * queries on one database session. Most methods pass their result rows straight through. The
 * process, stage and object methods map rows into info objects and throw a not-found error when no
 * row comes back. The session and the current user's login are fixed at construction, and every
 * later call reads through that same session.
 */
using System.Collections.Generic;
using System.Linq;
using Welletec.Plm.AppServer.WorkFlow;
using Welletec.Plm.DbAccess;
using static Welletec.Plm.AppServer.Common.Error;

namespace Welletec.Plm.AppServer.Notification
{
   /// <summary>
   /// Reads processes, stages, their participants and documents for the workflow notifications from the database
   /// session it is given.
   /// </summary>
   class WFNotifyDataProvider : IWFNotifyDataProvider
   {
      /// <summary>
      /// Read from the session on each access; the generator encodes it into dialog labels and
      /// object links.
      /// </summary>
      public string DbName => db.DatabaseName;
      public string CurrentUserName { get; }

      /// <summary>
      /// The provider only uses this session; it neither opens nor disposes it.
      /// </summary>
      private readonly DbSession db;

      /// <summary>
      /// Loads the current user in the constructor, so it fails early if the session has none.
      /// </summary>
      public WFNotifyDataProvider(DbSession db)
      {
         this.db = db;
         // Only the login is kept; the generator looks it up case-insensitively in the user list
         // to name the author of the event.
         CurrentUserName = DbLoodsmanSession.MD_GetInfoAboutCurrentUser(db, Result.Single)._NAME;
      }

      public BProcInfo GetBPInfo(int bpId)
      {
         // SingleOrDefault gives null for an unknown id, which leads to the process-not-found
         // error.
         var bp = DbLoodsmanSession.WFV_GetBPInfo(db, bpId, Result.SingleOrDefault);
         if (bp is null)
         {
            ThrowBPNotFound(bpId);
         }
         return new BProcInfo
         {
            RouteName = bp._ROUTENAME, IdOwner = bp._ID_OWNER, DateCreate = bp._DATE_CREATE, PdmId = bp._PDM_ID,
            WFState = bp._WF_STATE, IsTypical = bp._IS_TYPICAL, DateStart = bp._DATE_START
         };
      }

      /// <summary>
      /// The stage's rows differ only in the executor; a stage without executors has none.
      /// </summary>
      public StageInfo GetStageInfo(int stageId)
      {
         // One row per executor of the stage; an empty result means the stage does not exist.
         var rows = DbLoodsmanSession.WFV_GetInfoAboutStage(db, stageId, Result.List);
         if (rows.Count == 0)
         {
            ThrowStageNotFound(stageId);
         }
         var stage = rows[0];
         // The first row supplies the stage fields; a row with neither a user nor a role is left
         // out of Executors.
         return new StageInfo
         {
            IdRoute = stage._ID_ROUTE, State = stage._STATE, Task = stage._TASK, CriticalTerm = stage._CRITICALTERM,
            DateExecutionPlan = stage._DATE_EXECUTION_PLAN, TimePlan = stage._TIME_PLAN, FromBPStart = stage._FROM_BPSTART,
            DateSend = stage._DATE_SEND, DateStart = stage._DATE_START,
            Executors = rows.Where(x => x._ID_USER != null || x._ID_ROLE != null)
               .Select(x => new StageInfoExecutor { IdUser = x._ID_USER, IdRole = x._ID_ROLE, RoleName = x._ROLE_NAME, SignRoleName = x._SIGNROLE_NAME })
               .ToArray()
         };
      }

      public List<DtoWFV_GetUserList> GetUserList()
      {
         // Returns the user rows that the generator keys by _ID and checks for blocked status.
         return DbLoodsmanSession.WFV_GetUserList(db, 1, Result.List);
      }

      public Dictionary<string, int> GetTypeList()
      {
         // Maps type name to id; ToDictionary needs the names to be unique.
         return DbLoodsmanSession.CVI_GetTypes(db, Result.List).ToDictionary(x => x._NAME, x => x._ID);
      }

      public Dictionary<string, int> GetStateList()
      {
         // A state id may come in several rows, so DistinctBy keeps the first row of each before
         // the rows are keyed by state name.
         return DbLoodsmanSession.COMM_GetTypesAndStates(db, Result.List)
            .DistinctBy(x => x._ID_STATE).ToDictionary(x => x._STATE, x => x._ID_STATE);
      }

      public List<ObjectInfo> GetStageDocs(int stageId)
      {
         // Stage documents come in the same row type as process documents, so ToObjectInfo maps
         // both.
         return DbLoodsmanSession.WFV_GetAttachDocListIntoStage(db, stageId, Result.List).Select(ToObjectInfo).ToList();
      }

      public List<ObjectInfo> GetBPDocs(int bpId)
      {
         return DbLoodsmanSession.WFV_GetAttachDocListIntoBP(db, bpId, Result.List).Select(ToObjectInfo).ToList();
      }

      public ObjectInfo GetObjectInfo(int objectId)
      {
         // An id with no audit row gives an empty list and so null, which leads to the
         // version-not-found error.
         var info = GetObjectsInfo(new[] { objectId }).SingleOrDefault();
         if (info is null)
         {
            ThrowVersionNotFound(objectId);
         }
         return info;
      }

      /// <summary>
      /// Versions that do not exist are left out; the state is not read.
      /// </summary>
      public List<ObjectInfo> GetObjectsInfo(int[] objIds)
      {
         // The id array is passed through ConvertEx.ToBigEndian before the query. State, lock flag
         // and access level stay null, so these documents show no status in a message.
         return DbLoodsmanSession.PROC_GetObjectsAudit(db, Common.ConvertEx.ToBigEndian(objIds), Result.List)
            .Select(x => new ObjectInfo(x._ID_VERSION, x._TYPE, x._PRODUCT, x._VERSION, null, null, null)).ToList();
      }

      public List<DtoWFV_GetBProcAuditors> GetBProcAuditors(int bpId)
      {
         return DbLoodsmanSession.WFV_GetBProcAuditors(db, bpId, Result.List);
      }

      public List<DtoWFV_GetUserListForRole> GetUserListForRole(int role)
      {
         // Used to expand a role executor into its users.
         return DbLoodsmanSession.WFV_GetUserListForRole(db, role, Result.List);
      }

      public List<DtoWFV_GetRouteTasks> GetRouteTasks(int bpId)
      {
         return DbLoodsmanSession.WFV_GetRouteTasks(db, bpId, Result.List);
      }

      public List<DtoWFV_GetUsersAndRolesForNotify> GetUsersAndRolesForNotify(WFNotifyCode code, int bpId, int taskId, List<(int, TBPRoles)> usersAndRoles)
      {
         // The generator passes its candidate user and role pairs here, and the rows returned are
         // the ones it notifies.
         return NotificationSystem.GetUsersAndRolesForNotify(db, code, bpId, taskId, usersAndRoles);
      }

      public List<DtoCVI_GetUserListForGroup> GetUserListForGroup(int userGroupId)
      {
         // Used to expand a group executor into its users.
         return DbLoodsmanSession.CVI_GetUserListForGroup(db, userGroupId, Result.List);
      }

      /// <summary>
      /// Copies the document columns, including state, lock and access level, into ObjectInfo.
      /// </summary>
      private static ObjectInfo ToObjectInfo(DtoWFV_GetAttachDocListIntoBP doc)
      {
         return new ObjectInfo(doc._PDM_OBJECT_ID, doc._PDM_TYPE, doc._PDM_PRODUCT, doc._PDM_VERSION, doc._PDM_STATE, doc._PDM_LOCKED, doc._PDM_ACCESSLEVEL);
      }
   }
}
