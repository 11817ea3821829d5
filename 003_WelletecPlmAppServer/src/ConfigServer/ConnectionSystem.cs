/*
 * Exposes connection state and database-level settings through IConnectionContract. Connecting,
 * the output format and the database list are delegated to the wrapped
 * MainSystem.ConnectionSystem, while the other queries run stored procedures through
 * DbLoodsmanSession on the base class's db session. IsTSOD and UseSync query the server only for
 * MsSql and report 0 otherwise. GetDatabaseProperties uses UseSync to decide which organisation's
 * properties group 2 returns.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using Welletec.Plm.AppServer.Common;
using Welletec.Plm.AppServer.Contracts;
using Welletec.Plm.AppServer.Contracts.ConfigServer;
using Welletec.Plm.AppServer.Core;
using Welletec.Plm.DbAccess;
using AppServer.Configuration;
using Welletec.Plm.Common;
using Welletec.Plm.Common.Log;
using Welletec.Plm.AppServer.Service;

namespace Welletec.Plm.AppServer.ConfigServer
{
    internal class ConnectionSystem : ServiceComponentBase, IConnectionContract
    {
        private LoodsmanCommonConfiguration _loodsmanCommonIni { get; }

        private MainSystem.ConnectionSystem Connection { get; }

        /// <summary>
        /// Reads _ISROOT from the single row of CVI_IsRootDPC, with no server-type check, unlike
        /// IsTSOD and UseSync.
        /// </summary>
        public int AdminNoDPC => DbLoodsmanSession.CVI_IsRootDPC(db, Result.Single<DtoCVI_IsRootDPC>)._ISROOT;
        public string ApplicationVersion { get; } = "20241111";
        public string CurrentBase => Connection.CurrentBase;
        /// <summary>
        /// With no session, db?.ServerType is null, so the comparison is false and 0 is returned
        /// without a query.
        /// </summary>
        public int IsTSOD => db?.ServerType == DbServerType.MsSql ? DbLoodsmanSession.CVI_GetBiDPC(db, Result.Single<DtoCVI_GetBiDPC>)._RES : 0;

        public string OutputFormat
        {
            get => (string)Connection.CurrentFormat;
            set => Connection.SetFormat(value);
        }
        public int ServerType
        {
            get
            {
                // Server type becomes a numeric code: MsSql gives 1, PostgreSql gives 3, and
                // Unknown or a missing session gives 0.
                switch (db?.ServerType)
                {
                    case DbServerType.MsSql:
                        return 1;
                    case DbServerType.PostgreSql:
                        return 3;
                    default:
                        return 0;
                }
            }
        }
        public string TemplatePath
        {
            get => _loodsmanCommonIni.GetTemplatePath();
            // The template path is read-only, so assigning it always throws.
            set => Error.ThrowMethodNotSupported(nameof(TemplatePath));
        }
        public int UseSync => db?.ServerType == DbServerType.MsSql ? DbLoodsmanSession.CVI_UseSync(db, Result.Single<DtoCVI_UseSync>)._RES : 0;

        public ConnectionSystem(DbSessionProvider dbSessionProvider, MainSystem.ConnectionSystem connection, LoodsmanCommonConfiguration loodsmanCommonIni)
            : base(dbSessionProvider)
        {
            _loodsmanCommonIni = loodsmanCommonIni;
            // Only connection is null-checked, so the TemplatePath getter relies on the
            // configuration passed here.
            Connection = connection ?? throw new ArgumentNullException(nameof(connection));
        }

        public void CheckConnection()
        {
            // A missing session and an Unknown server type are both reported as not connected.
            if (db == null || db.ServerType == DbServerType.Unknown)
            {
                Error.ThrowDbIsNotConnected();
            }
        }

        public object ClearDbData()
        {
            DbLoodsmanSession.CED_ClearDbData(db);

            // Returns 1 once the procedure returns, and any exception propagates instead.
            return 1;
        }

        public object ClearDbMetaData()
        {
            DbLoodsmanSession.CED_ClearDbMetaData(db);

            return 1;
        }


        public object ConnectToDBEx(string stDBName, string stUser, [NoLog]string stPasswd)
        {
            Connection.Connect(stDBName, stUser, stPasswd, false);
            // The IsRoot query runs after Connect, and its _ISROOT value is what the caller
            // receives.
            return DbLoodsmanSession.CVI_IsRoot(db, Result.Single<DtoCVI_IsRoot>)._ISROOT;
        }

        public object DeInit()
        {
            return 0;
        }

        public object GetDBList()
        {
            return Connection.GetDbList2();
        }

        public Contracts.TableResult GetDbProperties(int inGroup)
        {
            return MethodResultSerializer.SerializeTable(GetDatabaseProperties(inGroup), null);
        }

        public DataTable GetDatabaseProperties(int propertyGroup)
        {
            // Group 2 reads the properties of the current synchronisation organisation. With
            // UseSync 1 and one member row having _CURRENT 1 and _IDORG 5, orgID is 5. With
            // UseSync 0 or no current row, it is 0. More than one current row makes
            // SingleOrDefault throw.
            if (propertyGroup == 2)
            {
                int orgID = 0;
                if (UseSync == 1)
                    orgID = DbLoodsmanSession.PROC_GetSynchMembers(db, Result.List<DtoPROC_GetSynchMembers>).Where(x => x._CURRENT == 1).SingleOrDefault()?._IDORG ?? 0;

                return DbLoodsmanSession.DbAdmin_GetOrgProperties(db, orgID, 1, Result.Table);
            }
            // Every other group number is passed straight to the generic property query.
            return DbLoodsmanSession.COMM_GetDBPropertiesEx(db, propertyGroup, Result.Table);
        }

        public object Init()
        {
            return 0;
        }

        public void SetSignSettings(string stProperty, string stValue) => DbLoodsmanSession.CVI_SetSignSettings(db, stProperty, stValue);

        /// <summary>
        /// Only an existing setting of the digital-signature group (1) can be set.
        /// </summary>
        public bool CanSetSignSettings(string stProperty, out string error)
        {
            // The name must exactly match a group 1 parameter name; otherwise error gets a message
            // naming the property.
            var exists = DbLoodsmanSession.COMM_GetDBPropertiesEx(db, 1, Result.List<DtoCOMM_GetDBPropertiesEx>).Any(x => x._PARAMNAME == stProperty);
            error = exists ? null : $"Параметр ЭП {stProperty} не найден";
            return exists;
        }
    }
}
