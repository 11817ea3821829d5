/*
 * Stores and edits workflow auto-operation descriptions through DbLoodsmanSession calls on the
 * inherited db session: parameters, deletion, listing, insert or update, access flag and related
 * lists. There are two write paths. InsUpdAutoOperation swaps an unknown type for Condition and
 * takes the finishing flag from the script text. CreateAutoOperation and UpdateAutoOperation
 * reject an unknown type, check an optional handler GUID through the GSS facade, and set the
 * finishing flag only when asked.
 */
using Welletec.Plm.AppServer.Common;
using Welletec.Plm.AppServer.Contracts.WorkFlow;
using Welletec.Plm.AppServer.Core;
using Welletec.Plm.AppServer.Service;
using Welletec.Plm.AppServer.WebApi.DTO.GlobalScriptService;
using Welletec.Plm.AppServer.WebApi.Controllers.GlobalScriptService;
using Welletec.Plm.DbAccess;
using Welletec.Plm.AppServer.Contracts;
using Microsoft.AspNetCore.Http;
using System;

namespace Welletec.Plm.AppServer.WorkFlow
{
    internal class AutoOperationSystem : ServiceComponentBase, IAutoOperationContract
    {
        /// <summary>
        /// Enum.IsDefined makes 0 (Condition) and 1 (AutoOperation) the only accepted type values.
        /// </summary>
        public enum AutoOperationType
        {
            Condition,
            AutoOperation
        }

        private readonly GSSFacade _gssFacade;

        public AutoOperationSystem(DbSessionProvider dbSessionProvider,
                                   GSSFacade gssFacade,
                                   IHttpContextAccessor httpContextAccessor)
            : base(dbSessionProvider, httpContextAccessor)
        {
            _gssFacade = gssFacade;
        }

        public void AddOperParams(int inIdOper, object stParams)
        {
            DbLoodsmanSession.WFV_AddOpDescrParams(
                        db,
                        inIdOper,
                        ConvertEx.CheckStringParameter(stParams, "stParams"));
        }

        public void DeleteAutoOperation(int inIdAutoOp)
        {
            DbLoodsmanSession.WFV_DelOpDescr(db, inIdAutoOp);
        }

        public TableResult GetAutoOperationList(int inRegime)
        {
            return DbLoodsmanSession.WFV_GetAutoOperationList<TableResult>(db, (short)inRegime, MethodResultLongColumns("_VARIABLE", "_ACTION"));
        }

        public void InsUpdAutoOperation(string stName, int inType, int inIsAccess, int inIsSystem, object stScript, ref object vaIdOper)
        {
            var script = ConvertEx.CheckStringParameter(stScript, "stScript");
            // A null vaIdOper selects insert; any other value must convert to int and selects
            // update of that record.
            int? operId = vaIdOper == null ? default(int?) : ConvertEx.CheckIntParameter(vaIdOper, "vaIdOper");

            InsUpdAutoOperationInternal(db, stName, inType, inIsAccess, inIsSystem, script, ref operId);

            // Written back through the ref parameter so the caller receives the id created by an
            // insert.
            vaIdOper = operId;
        }

        /// <summary>
        /// Static and taking the session as an argument, so it does not depend on an instance.
        /// Example: inType 5 fails the check and becomes 0, and a null operId inserts a record and
        /// receives its new id. The handler GUID is always passed as null here.
        /// </summary>
        public static void InsUpdAutoOperationInternal(DbSession db, string stName, int inType, int inIsAccess, int inIsSystem, string script, ref int? operId)
        {
            if (!CheckAutoOperationType(inType))
            {
                //пишем раннее известное поведение - неверный тип заменятеся на тип по умолчанию
                inType = (int)AutoOperationType.Condition;
            }
            if (!operId.HasValue)
            {
                operId = DbLoodsmanSession.WFV_InsOpDescr(db, stName, inType, Convert.ToBoolean(inIsAccess), script, default(Guid?));
            }
            else
            {
                DbLoodsmanSession.WFV_UpdOpDescr(db, operId.Value, stName, inType, Convert.ToBoolean(inIsAccess), script, default(Guid?));
            }
            // Both branches leave operId set, so Value is safe here. Unlike the Create/Update
            // path, the flag is written as true or false, so it can also be cleared.
            DbLoodsmanSession.WFV_SetOperDescrIsFinishing(db, operId.Value, IsFinishingAutoOperation(script));
        }

        public void SetOperAccessible(int inIdOper, int inIsAccess)
        {
            // The access flag is narrowed to short here, while the insert/update path converts it
            // to bool.
            DbLoodsmanSession.WFV_SetOperAccessible(db, inIdOper, (short)inIsAccess);
        }

        public TableResult GetOperDescrTBPList(int operDescrId)
        {
            return DbLoodsmanSession.WFV_GetOperDescrTBPList<TableResult>(db, operDescrId, MethodResult);
        }

        public int CreateAutoOperation(string name, int type, bool isAllowed, string handlerId,
            string script, bool isFinishing)
        {
            // A null GUID skips the handler check. An invalid type throws before anything is
            // written to the database.
            var handlerIdGuid = handlerId.CheckNullableGuidParameter(nameof(handlerId));
            CheckAutoOperationType(type, nameof(type));
            if (handlerIdGuid.HasValue)
            {
                CheckHandlerId(handlerIdGuid.Value);
            }

            var id = DbLoodsmanSession.WFV_InsOpDescr(db, name, type, isAllowed, script,
                handlerIdGuid);

            // Only true is written, so false leaves the flag as the insert left it.
            if (isFinishing)
            {
                DbLoodsmanSession.WFV_SetOperDescrIsFinishing(db, id, true);
            }

            return id;
        }

        public void UpdateAutoOperation(int id, string name, int type, bool isAllowed, string handlerId,
            string script, bool isFinishing)
        {
            var handlerIdGuid = handlerId.CheckNullableGuidParameter(nameof(handlerId));
            CheckAutoOperationType(type, nameof(type));
            if (handlerIdGuid.HasValue)
            {
                CheckHandlerId(handlerIdGuid.Value);
            }

            DbLoodsmanSession.WFV_UpdOpDescr(db, id, name, type, isAllowed, script, handlerIdGuid);
            // Passing false does not clear a flag set earlier, because only true is written.
            if (isFinishing)
            {
                DbLoodsmanSession.WFV_SetOperDescrIsFinishing(db, id, true);
            }
        }

        private void CheckHandlerId(Guid handlerId)
        {
            // Blocks on the async call through Result and inspects only Item2 of the returned
            // pair.
            Envelope<ScriptDto> script = _gssFacade.GetScriptByFolderGuidAsync_V4(handlerId).Result.Item2;

            // A lookup error becomes an InvalidOperationException, so the save fails before the
            // insert or update.
            if (script.HasError)
            {
                throw new InvalidOperationException(script.Error);
            }
        }

        private static bool IsFinishingAutoOperation(string script)
        {
            if (string.IsNullOrEmpty(script))
            {
                return false;
            }

            // Ordinary case-insensitive substring match: any occurrence of the text anywhere in
            // the script, such as "route.finish", counts.
            if (script.Contains("ROUTE.FINISH", StringComparison.OrdinalIgnoreCase))
            {
                return true;
            }

            return false;
        }

        private static bool CheckAutoOperationType(int type)
        {
            return Enum.IsDefined(typeof(AutoOperationType), type);
        }

        /// <summary>
        /// Throwing overload used by Create/Update. The legacy path uses the bool overload so it
        /// can substitute the default type instead.
        /// </summary>
        private static void CheckAutoOperationType(int type, string parameterName)
        {
            if (!CheckAutoOperationType(type))
            {
                Error.ThrowInvalidArgument(parameterName);
            }
        }
    }
}
