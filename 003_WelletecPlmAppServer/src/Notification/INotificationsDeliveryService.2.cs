/*
 * Sends notifications of several kinds: notifies for a named database, business process and note
 * notifications built from a code and settings, user replacement notices, and raw XML messages
 * asynchronously. Every method except SendUserReplacementNofity and SendMessagesAsync takes a
 * DbSession.
 */
using System.Collections.Generic;
using System.Threading.Tasks;
using Welletec.Plm.DbAccess;

namespace Welletec.Plm.AppServer.Notification
{
    /// <summary>
    /// Сервис доставки оповещений
    /// </summary>
    internal interface INotificationsDeliveryService
    {
        void SendNotifies(DbSession db, string dbName);
        void SendWfNotifies(DbSession db, WFNotifyCode notifyCode, WFNotifyGeneratorSettings settings);
        void SendUserReplacementNofity(NotifyXmlGenerator.NotifyCode notifyCode, UserInfo currentUser, UserInfo userFrom, UserInfo userTo,
            List<string> positions, List<string> roles, List<(string, int)> privileges, List<string> checkOuts,
            List<string> suprTasks, List<string> bprocs, List<string> wfTasks);
        void SendNoteNotification(DbSession db, WFNotifyCode code, NoteNotifyGeneratorSettings setting);
        Task SendMessagesAsync(IList<string> xmlMessages);
    }
}
