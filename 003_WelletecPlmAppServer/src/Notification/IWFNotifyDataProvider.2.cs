/*
 * Data source for business process notifications: database and current user names, process and
 * stage info, users, type and state lists as string-to-int maps, documents of a stage or process,
 * object info, auditors and route tasks. GetUsersAndRolesForNotify returns users and roles for a
 * notify code, given a process, a task and pairs of an int with TBPRoles flags.
 */
using System.Collections.Generic;

namespace Welletec.Plm.AppServer.Notification
{
    /// <summary>
    /// Поставщик данных для оповещений бизнес-процессов
    /// </summary>
    internal interface IWFNotifyDataProvider
    {
        string DbName { get; }
        string CurrentUserName { get; }
        BProcInfo GetBPInfo(int bpId);
        StageInfo GetStageInfo(int stageId);
        List<DtoWFV_GetUserList> GetUserList();
        Dictionary<string, int> GetTypeList();
        Dictionary<string, int> GetStateList();
        List<ObjectInfo> GetStageDocs(int stageId);
        List<ObjectInfo> GetBPDocs(int bpId);
        ObjectInfo GetObjectInfo(int objectId);
        List<ObjectInfo> GetObjectsInfo(int[] objIds);
        List<DtoWFV_GetBProcAuditors> GetBProcAuditors(int bpId);
        List<DtoWFV_GetUserListForRole> GetUserListForRole(int role);
        List<DtoWFV_GetRouteTasks> GetRouteTasks(int bpId);
        List<DtoWFV_GetUsersAndRolesForNotify> GetUsersAndRolesForNotify(WFNotifyCode code, int bpId, int taskId, List<(int, TBPRoles)> usersAndRoles);
    }
}
