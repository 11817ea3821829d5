/*
 * Data source for notifications about notes: the database name and current user, the user list, a
 * note with its link and subscribers, and InitRecipientList, which turns subscribers plus a notify
 * code into recipients.
 */
using System.Collections.Generic;

namespace Welletec.Plm.AppServer.Notification
{
    /// <summary>
    /// Поставщик данных для оповещений о замечаниях
    /// </summary>
    internal interface INoteNotifyDataProvider
    {
        string DbName { get; }
        string CurrentUserName { get; }
        UserInfo CurrentUserInfo { get; }
        List<DtoWFV_GetUserList> GetUserList();
        DtoPROC_GetNote GetNote(int idNote);
        string GetNoteLink(int idNote);
        List<DtoWFV_GetUsersAndRolesForNotify> InitRecipientList(WFNotifyCode code, List<DtoPROC_GetNoteSubscribers> subscribers);
        List<DtoPROC_GetNoteSubscribers> GetNoteSubscribers(int idNote);
    }
}
