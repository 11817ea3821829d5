/*
 * Serves the IConfigNotifySystemContract calls for notification settings and per-user ignore
 * entries by handing each call directly to a static CVI_ method of DbLoodsmanSession, together
 * with the inherited db member. The class keeps no state of its own and checks no arguments. The
 * two read methods also pass MethodResult and return the TableResult they get back. The three
 * write methods return nothing.
 */
using Welletec.Plm.AppServer.Core;
using Welletec.Plm.AppServer.Service;
using Welletec.Plm.AppServer.Contracts;
using Welletec.Plm.AppServer.Contracts.ConfigServer;
using Welletec.Plm.DbAccess;

namespace Welletec.Plm.AppServer.ConfigServer
{
    internal class ConfigNotifySystem : ServiceComponentBase, IConfigNotifySystemContract
    {
        /// <summary>
        /// Only hands the session provider on to the ServiceComponentBase constructor.
        /// </summary>
        public ConfigNotifySystem(DbSessionProvider dbSessionProvider) : base(dbSessionProvider)
        {
        }

        public TableResult GetNotifySettings()
        {
            return DbLoodsmanSession.CVI_GetNotifySettings<TableResult>(db, MethodResult);
        }

        public void SetNotifySettings(int code, int initiator, int executor, int subscriber, int checker)
        {
            DbLoodsmanSession.CVI_SetNotifySettings(db, code, initiator, executor, subscriber, checker);
        }

        public void SetIgnoreNotifyUser(int code, int userId, int initiator, int executor, int subscriber, int checker)
        {
            DbLoodsmanSession.CVI_SetIgnoreNotifyUser(db,code, userId, initiator, executor, subscriber, checker);
        }

        public void DelIgnoreNotifyUser(int code, int userId)
        {
            DbLoodsmanSession.CVI_DelIgnoreNotifyUser(db, code,userId);
        }

        public TableResult GetIgnoreNotifyUsers(int code)
        {
            return DbLoodsmanSession.CVI_GetIgnoreNotifyUsers<TableResult>(db,code, MethodResult);
        }
    }
}
