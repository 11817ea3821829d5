namespace Welletec.Plm.AppServer
{
    using System;
    using System.Data;
    using Welletec.Plm.DbAccess;

    /// <summary>
    /// Wrappers of the workflow systems (WorkFlow/AutoOperationSystem, OrgStructureSystem and ConfigServer/OrgStructureSystem):
    /// the descriptions of auto-operations and conditions, the org structure's departments, positions and their members.
    /// </summary>
    internal static partial class DbLoodsmanSession
    {
        public static void WFV_AddOpDescrParams(this DbSession db, int idOper, string parameters)
        {
            const string MSSQL = "exec dbo.prAddOpDescrParams @p_inIdOper = :idOper:, @p_stParams = :params:";
            const string PGSQL = "exec dt_wf.prAddOpDescrParams(p_inIdOper => :idOper:, p_stParams => :params:);";
            var queryParameters = new QueryParameters
            {
                { "idOper", DbType.Int32, idOper },
                { "params", DbType.String, parameters }
            };
            db.ExecuteCommand(nameof(WFV_AddOpDescrParams), MSSQL, PGSQL, queryParameters);
        }

        public static void WFV_DelOpDescr(this DbSession db, int idOper)
        {
            const string MSSQL = "exec dbo.prDelOpDescr @p_inIdOper = :idOper:";
            const string PGSQL = "exec dt_wf.prDelOpDescr(p_inIdOper => :idOper:);";
            var parameters = new QueryParameters
            {
                { "idOper", DbType.Int32, idOper }
            };
            db.ExecuteCommand(nameof(WFV_DelOpDescr), MSSQL, PGSQL, parameters);
        }

        /// <summary>
        /// The descriptions of one type: 0 the conditions, 1 the auto-operations.
        /// </summary>
        public static T WFV_GetAutoOperationList<T>(this DbSession db, short regime, Func<IDbQuery<DtoWFV_GetAutoOperationList>, T> executor)
        {
            const string MSSQL = "exec dbo.prGetAutoOperationList @p_inRegime = :regime:";
            const string PGSQL = "exec dt_wf.prGetAutoOperationList(p_inRegime => :regime:, cr => :pCr:);";
            var parameters = new QueryParameters
            {
                { "regime", DbType.Int16, regime }
            };
            return executor(db.CreateQuery<DtoWFV_GetAutoOperationList>(nameof(WFV_GetAutoOperationList), MSSQL, PGSQL, parameters));
        }

        public static int WFV_InsOpDescr(this DbSession db, string name, int type, bool isAccess, string script, Guid? handlerId)
        {
            const string MSSQL = "exec dbo.prInsOpDescr @p_stName = :name:, @p_inType = :type:, @p_biIsAccess = :isAccess:, @p_stScript = :script:, @p_guHandlerId = :handlerId:, @p_inIdOper = :pResult: out";
            const string PGSQL = "exec dt_wf.prInsOpDescr(p_stName => :name:, p_inType => :type:, p_biIsAccess => :isAccess:, p_stScript => :script:, p_guHandlerId => :handlerId:, p_inIdOper => :pResult:);";
            var parameters = new QueryParameters
            {
                { "name", DbType.String, name },
                { "type", DbType.Int32, type },
                { "isAccess", DbType.Boolean, isAccess },
                { "script", DbType.String, script },
                { "handlerId", DbType.Guid, handlerId },
                { "pResult", ParameterDirection.Output, DbType.Int32 }
            };
            return db.ExecuteCommand(nameof(WFV_InsOpDescr), MSSQL, PGSQL, parameters).GetOutputParameter<int>("pResult");
        }

        public static void WFV_UpdOpDescr(this DbSession db, int idOper, string name, int type, bool isAccess, string script, Guid? handlerId)
        {
            const string MSSQL = "exec dbo.prUpdOpDescr @p_inIdOper = :idOper:, @p_stName = :name:, @p_inType = :type:, @p_biIsAccess = :isAccess:, @p_stScript = :script:, @p_guHandlerId = :handlerId:";
            const string PGSQL = "exec dt_wf.prUpdOpDescr(p_inIdOper => :idOper:, p_stName => :name:, p_inType => :type:, p_biIsAccess => :isAccess:, p_stScript => :script:, p_guHandlerId => :handlerId:);";
            var parameters = new QueryParameters
            {
                { "idOper", DbType.Int32, idOper },
                { "name", DbType.String, name },
                { "type", DbType.Int32, type },
                { "isAccess", DbType.Boolean, isAccess },
                { "script", DbType.String, script },
                { "handlerId", DbType.Guid, handlerId }
            };
            db.ExecuteCommand(nameof(WFV_UpdOpDescr), MSSQL, PGSQL, parameters);
        }

        public static void WFV_SetOperDescrIsFinishing(this DbSession db, int idOper, bool isFinishing)
        {
            const string MSSQL = "exec dbo.prSetOperDescrIsFinishing @p_inIdOper = :idOper:, @p_biIsFinishing = :isFinishing:";
            const string PGSQL = "exec dt_wf.prSetOperDescrIsFinishing(p_inIdOper => :idOper:, p_biIsFinishing => :isFinishing:);";
            var parameters = new QueryParameters
            {
                { "idOper", DbType.Int32, idOper },
                { "isFinishing", DbType.Boolean, isFinishing }
            };
            db.ExecuteCommand(nameof(WFV_SetOperDescrIsFinishing), MSSQL, PGSQL, parameters);
        }

        public static void WFV_SetOperAccessible(this DbSession db, int idOper, short isAccess)
        {
            const string MSSQL = "exec dbo.prSetOperAccessible @p_inIdOper = :idOper:, @p_inIsAccess = :isAccess:";
            const string PGSQL = "exec dt_wf.prSetOperAccessible(p_inIdOper => :idOper:, p_inIsAccess => :isAccess:);";
            var parameters = new QueryParameters
            {
                { "idOper", DbType.Int32, idOper },
                { "isAccess", DbType.Int16, isAccess }
            };
            db.ExecuteCommand(nameof(WFV_SetOperAccessible), MSSQL, PGSQL, parameters);
        }

        /// <summary>
        /// The typical routes whose stages run the auto-operation (columns _ID_ROUTE, _ROUTENAME, _WF_STATE).
        /// </summary>
        public static T WFV_GetOperDescrTBPList<T>(this DbSession db, int idOperDescr, Func<IDbQuery, T> executor)
        {
            const string MSSQL = "exec dbo.prGetOperDescrTBPList @p_inIdOperDescr = :idOperDescr:";
            const string PGSQL = "exec dt_wf.prGetOperDescrTBPList(p_inIdOperDescr => :idOperDescr:, cr => :pCr:);";
            var parameters = new QueryParameters
            {
                { "idOperDescr", DbType.Int32, idOperDescr }
            };
            return executor(db.CreateQuery(nameof(WFV_GetOperDescrTBPList), MSSQL, PGSQL, parameters));
        }
    }
}
