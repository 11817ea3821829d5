/*
 * Gives note notifications the data they need from a DbSession: the current user, user lookups by
 * name, the note row, its subscribers, the recipient list and a link to the note. The constructor
 * queries the current user once and caches both the login name and the full UserInfo, so the
 * session must be usable when the object is built.
 */
using System.Collections.Generic;
using System.Linq;
using Welletec.Plm.AppServer.WorkFlow;
using Welletec.Plm.DbAccess;
using static Welletec.Plm.AppServer.Common.Error;

namespace Welletec.Plm.AppServer.Notification
{
    class NoteNotifyDataProvider : INoteNotifyDataProvider
    {
        public string CurrentUserName { get; }
        public UserInfo CurrentUserInfo { get; }
        public string DbName => db.DatabaseName;

        private readonly DbSession db;

        public NoteNotifyDataProvider(DbSession db)
        {
            this.db = db;
            // Result.Single expects exactly one row for the session's own user. The name it yields
            // is resolved again through GetUserInfo to get the full name, mail and GUID.
            var userInfo = DbLoodsmanSession.MD_GetInfoAboutCurrentUser(db, Result.Single);
            this.CurrentUserName = userInfo._NAME;
            this.CurrentUserInfo = this.GetUserInfo(userInfo._NAME);
        }

        public UserInfo GetUserInfo(string name)
        {
            var userInfo = DbLoodsmanSession.MD_GetInfoAboutUser(db, name, Result.SingleOrDefault);
            // The null case goes to ThrowUserNotFound before any field of userInfo is read.
            if(userInfo is null)
            {
                ThrowUserNotFound(name);
            }
            return new UserInfo(userInfo._NAME, userInfo._FULLNAME, userInfo._MAIL, userInfo._GUID);
        }

        public DtoPROC_GetNote GetNote(int idNote)
        {
            return DbLoodsmanSession.PROC_GetNote(db, idNote, Result.SingleOrDefault);
        }

        public List<DtoWFV_GetUserList> GetUserList()
        {
            return DbLoodsmanSession.WFV_GetUserList(db, 1, Result.List);
        }

        public List<DtoWFV_GetUsersAndRolesForNotify> InitRecipientList(WFNotifyCode code, List<DtoPROC_GetNoteSubscribers> subscribers)
        {
            // Each subscriber becomes a (user id, auditor role) pair. The two zeros passed on the
            // next line are forwarded as they stand.
            var sendersForReceivers = subscribers.Select(x => (x._ID_USER, TBPRoles.bprAuditor)).ToList();
            return NotificationSystem.GetUsersAndRolesForNotify(db, code, 0, 0, sendersForReceivers);
        }

        public List<DtoPROC_GetNoteSubscribers> GetNoteSubscribers(int idNote)
        {
            return DbLoodsmanSession.PROC_GetNoteSubscribers(db, idNote, Result.List);
        }

        public string GetNoteLink(int idNote)
        {
            return UrlHolder.GetNoteLink(DbName, idNote);
        }
    }
}
