/*
 * Runs as a hosted background service. Each cycle reads the database list and opens a separate
 * session for each database with the login of its server from the passwd ini. It hands that
 * session and the database name to the delivery service. Each session is disposed after its
 * database, whether delivery succeeded or failed, and cancellation by the host ends the loop
 * without an error.
 */
using System;
using System.Threading;
using System.Threading.Tasks;
using AppServer.Configuration;
using Microsoft.Extensions.Configuration;
using Microsoft.Extensions.Hosting;
using Welletec.Plm.AppServer.Utils;
using Welletec.Plm.Common.Log;
using Welletec.Plm.DbAccess;

namespace Welletec.Plm.AppServer.Notification
{
   /// <summary>
   /// The notifications delivery on its schedule: at the start and then every NotificationsDelivery:Period
   /// (a TimeSpan, one minute unless set) the pending notices of each database of LoodsmanCommon.ini go to the
   /// notification server. A database that fails is logged and the others are still served.
   /// </summary>
   internal sealed class NotificationsDeliveryJob : BackgroundService
   {
      public const string PERIOD_SETTING = "NotificationsDelivery:Period";

      private readonly INotificationsDeliveryService _delivery;
      private readonly LoodsmanCommonConfiguration _loodsmanCommonIni;
      private readonly PasswdIniConfiguration _passwdIni;
      private readonly TimeSpan _period;

      public NotificationsDeliveryJob(INotificationsDeliveryService delivery, LoodsmanCommonConfiguration loodsmanCommonIni,
         PasswdIniConfiguration passwdIni, IConfiguration configuration)
      {
         _delivery = delivery;
         _loodsmanCommonIni = loodsmanCommonIni;
         _passwdIni = passwdIni;
         // A setting such as 00:05:00 is bound to the TimeSpan; PeriodicTimer needs a positive
         // period.
         _period = configuration.GetValue(PERIOD_SETTING, TimeSpan.FromMinutes(1));
      }

      protected override async Task ExecuteAsync(CancellationToken stoppingToken)
      {
         using var timer = new PeriodicTimer(_period);
         try
         {
            // The next tick is awaited only after the synchronous SendNotifies returns, so a slow
            // cycle delays the next one rather than overlapping it.
            do
            {
               SendNotifies();
            }
            while (await timer.WaitForNextTickAsync(stoppingToken));
         }
         catch (OperationCanceledException)
         {
         }
      }

      private void SendNotifies()
      {
         // The outer handler catches a failure to read the database list, so it is logged instead
         // of ending ExecuteAsync and the schedule with it.
         try
         {
            foreach (var database in _loodsmanCommonIni.GetDbList())
            {
               try
               {
                  var credentials = new DatabaseConnectionCredentials(database, _passwdIni.GetServerAuthData(database.ServerName));
                  using var db = new DbSession(credentials.ConnectionInfo, credentials.UserLogin, credentials.UserPassword, nameof(NotificationsDeliveryJob), null);
                  db.Open();
                  _delivery.SendNotifies(db, database.DatabaseName);
               }
               catch (Exception e)
               {
                  Logger.LogException(e);
               }
            }
         }
         catch (Exception e)
         {
            Logger.LogException(e);
         }
      }
   }
}
