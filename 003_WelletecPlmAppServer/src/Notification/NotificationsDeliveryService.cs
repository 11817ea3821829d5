/*
 * Builds notification XML messages, either from database notify records or from user-replacement
 * details, and hands them to a transport HTTP client for delivery. Each public Send method builds
 * a list of XML strings inside a try/catch that logs any exception, then passes the list to
 * SendMessagesAsync. SendMessagesAsync resolves the client from the service provider on each call
 * and sends the whole batch at once. TermInfo is a plain holder for term and time-constraint
 * values.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Welletec.Plm.AppServer.Common;
using Welletec.Plm.AppServer.HttpClients.NotificationSystem;
using Welletec.Plm.Common.Extensions;
using Welletec.Plm.Common.Log;
using Welletec.Plm.DbAccess;
using Microsoft.Extensions.DependencyInjection;

namespace Welletec.Plm.AppServer.Notification
{
    public class TermInfo
    {
        public int CriticalTerm { get; set; }
        public DateTime? DateExecutedPlan { get; set; }
        public int TimeConstraint;
        public bool FromBPStart;

        public TermInfo(int criticalTerm,
                        DateTime? dateExecutedPlan,
                        int timeConstraint,
                        bool fromBPStart)
        {
            CriticalTerm = criticalTerm;
            DateExecutedPlan = dateExecutedPlan;
            TimeConstraint = timeConstraint;
            FromBPStart = fromBPStart;
        }
    }

    internal class NotificationsDeliveryService : INotificationsDeliveryService
    {

        /// <summary>
        /// Used only to resolve the transport client when messages are actually sent.
        /// </summary>
        private readonly IServiceProvider _serviceProvider;

        public NotificationsDeliveryService(IServiceProvider serviceProvider)
        {
            _serviceProvider = serviceProvider;
        }

        public void SendNotifies(DbSession db, string dbName)
        {
            try
            {
                var notifies = DbLoodsmanSession.DA_GetNotifies(db, Result.List<DtoDA_GetNotifies>);
                // Users whose status is 2 are left out, and GUIDs are compared ignoring case.
                var activeUsers = new HashSet<string>(DbLoodsmanSession.WFV_GetUserList(db, 1, Result.List<DtoWFV_GetUserList>)
                    .Where(x => x._STATUS != 2).Select(x => x._GUID), StringComparer.OrdinalIgnoreCase);
                // A notify is kept only if its delivery type is 1 and its user GUID is in the
                // active set, so a record for user "ABC" matches an active GUID "abc".
                var xmlMessages = notifies.Where(x => x._DELIVERYTYPE == 1 && activeUsers.Contains(x._USER_GUID))
                                          .Select(x => NotifyXmlGenerator.GetMainSystemNoticeXml(x, dbName))
                                          .ToList();
                // The returned task is not awaited, so sending may still run after this method
                // returns. Send errors are logged inside SendMessagesAsync and never reach this
                // catch.
                SendMessagesAsync(xmlMessages);
            }
            catch (Exception e)
            {
                Logger.LogException(e!);
            }
        }

        public void SendWfNotifies(DbSession db, WFNotifyCode notifyCode, WFNotifyGeneratorSettings settings)
        {
            try
            {
                var dataProvider = new WFNotifyDataProvider(db);
                var generator = new WFNotifyXmlGenerator(dataProvider);

                var xmlMessages = generator.GetNotifies(notifyCode, settings);
                SendMessagesAsync(xmlMessages);
            }
            catch (Exception e)
            {
                Logger.LogException(e);
            }
        }

        public void SendUserReplacementNofity(NotifyXmlGenerator.NotifyCode notifyCode, UserInfo currentUser, UserInfo userFrom, UserInfo userTo, List<string> positions, List<string> roles, List<(string ContextName, int RealationTypeKey)> privileges, List<string> checkOuts, List<string> suprTasks, List<string> bprocs, List<string> wfTasks)
        {
            try
            {
                var xml = NotifyXmlGenerator.GetReplacementSystemNoticeXml(notifyCode, currentUser, userFrom, userTo, positions, roles, privileges, checkOuts, suprTasks, bprocs, wfTasks);
                // The single replacement notice is wrapped in a one-item list to reuse the batch
                // sender.
                SendMessagesAsync(new List<string> { xml });
            }
            catch (Exception e)
            {
                Logger.LogException(e);
            }
        }

        public void SendNoteNotification(DbSession db, WFNotifyCode code, NoteNotifyGeneratorSettings setting)
        {
            try
            {
                // If ThrowInvalidArgument throws, the catch below logs the exception. The caller
                // then sees no exception and nothing is sent.
                if (setting.DbNote == null)
                {
                    Error.ThrowInvalidArgument(nameof(setting.DbNote));
                }
                var dataProvider = new NoteNotifyDataProvider(db);
                var generator = new NoteNotifyGenerator(dataProvider);

                var xmlMessages = generator.GetNotify(code, setting);
                SendMessagesAsync(xmlMessages);
            }
            catch (Exception e)
            {
                Logger.LogException(e);
            }
        }

        public async Task SendMessagesAsync(IList<string> xmlMessages)
        {
            // A null or empty list returns at once, without resolving the client or making an HTTP
            // call.
            if (xmlMessages.IsNullOrEmpty())
            {
                return;
            }

            // The client is resolved on each call, not kept in a field.
            var client = _serviceProvider.GetRequiredService<ITransportApiHttpClient>();
            try
            {
                // All messages go in one request as a single array, so one failure affects the
                // whole batch and is only logged.
                await client.MessagesSendFormalMessageAsync(xmlMessages.ToArray());
            }
            catch (Exception e)
            {
                Logger.LogException(e);
            }
        }
    }
}
