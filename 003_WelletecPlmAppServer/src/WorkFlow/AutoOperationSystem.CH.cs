using Welletec.Plm.AppServer.Common;
using Welletec.Plm.AppServer.Contracts;
using Welletec.Plm.AppServer.Core;
using Welletec.Plm.AppServer.Service;
using Welletec.Plm.DbAccess;
using System;
using Welletec.Plm.AppServer.Contracts.WorkFlow;

namespace Welletec.Plm.AppServer.WorkFlow
{
    class AutoOperationSystem : ServiceComponentBase, IAutoOperationContract
    {
        public AutoOperationSystem(DbSessionProvider dbSessionProvider) : base(dbSessionProvider)
        {
        }

        /// <summary>
        /// Добавлет параметры контроллера операции определенного шага маршрута
        /// </summary>
        /// <param name="inIdOper">Идентификатор шага маршрута</param>
        /// <param name="stParams">Параметры операции</param>
        public void AddOperParams(int inIdOper, object stParams)
        {
            // The parameters must pass the string check before they reach the database call.
            string stParams_CH = ConvertEx.CheckStringParameter(stParams, "stParams");

            DbLoodsmanSession.WFV_AddOpDescrParams(db, inIdOper, stParams_CH);
        }

        /// <summary>
        /// Удаляет тип автоматической операции
        /// </summary>
        /// <param name="inIdAutoOp">Идентификатор типа автоматической операции</param>
        public void DeleteAutoOperation(int inIdAutoOp)
        {
            DbLoodsmanSession.WFV_DelOpDescr(db, inIdAutoOp);
        }

        /// <summary>
        /// Получает список типов автоматических операций
        /// </summary>
        /// <param name="inRegime">Режим определяет, для каких автоматических операций будет получен список</param> 
        /// <returns>Таблица значений типа автоматической операции</returns>
        public TableResult GetAutoOperationList(int inRegime)
        {
            return DbLoodsmanSession.WFV_GetAutoOperationList<TableResult>
            (
                db,
                (short)inRegime,
                MethodResultLongColumns("_VARIABLE", "_ACTION")
            );
        }

        public void InsUpdAutoOperation(string stName, int inType, int inIsAccess, int inIsSystem, object stScript, ref object vaIdOper)
        {
            string stScript_CH = ConvertEx.CheckStringParameter(stScript, "stScript");
            // A null vaIdOper means "create a new type"; any other value must pass the integer
            // check and names the type to update.
            int? operId = vaIdOper == null ? (int?)null : ConvertEx.CheckIntParameter(vaIdOper, "vaIdOper");
            InsUpdAutoOperationInternal(db, stName, inType, inIsAccess, inIsSystem, stScript_CH, ref operId);
            // The identifier is written back through the ref parameter, so after an insert the
            // caller receives the new id.
            vaIdOper = operId;
        }

        /// <summary>
        /// Static so callers that own a DbSession can save an operation type without this service.
        /// </summary>
        public static void InsUpdAutoOperationInternal(DbSession db, string stName, int inType, int inIsAccess, int inIsSystem, string script, ref int? operId )
        {
            if(!operId.HasValue)
            {
                // On insert operId takes the new identifier, so operId.Value below is always set
                // on both branches.
                operId = DbLoodsmanSession.WFV_InsOpDescr(db, stName, inType, inIsAccess, inIsSystem, script);
            }
            else
            {
                DbLoodsmanSession.WFV_UpdOpDescr(db, stName, inType, inIsAccess, inIsSystem, script, operId.Value);
            }
            var isFinishing = false;
            // The finishing flag is recomputed on every save: a case-insensitive search for
            // ROUTE.FINISH anywhere in the script, so text in a comment or string literal also
            // counts, and removing it resets the flag to false.
            if (script.IndexOf("ROUTE.FINISH", StringComparison.OrdinalIgnoreCase) != -1) isFinishing = true;
            DbLoodsmanSession.WFV_SetOperDescrIsFinishing(db, operId.Value, isFinishing);
        }

        /// <summary>
        /// Устанавливет признак доступности операции "Как сложная"
        /// </summary>
        /// <param name="inIdOper">Идентефикатор типа автоматической операции</param>
        /// <param name="inIsAccess">Признак доступности "Как сложная"(0-недоступно, 1- доступно)</param>
        public void SetOperAccessible(int inIdOper, int inIsAccess)
        {
            // The flag is narrowed to short; only 0 and 1 are documented values.
            DbLoodsmanSession.WFV_SetOperAccessible(db, inIdOper, (short)inIsAccess);
        }

        /// <summary>
        /// Получает список типов шаблона действий за которые отвечет операция
        /// </summary>
        /// <param name="operDescrId">Идентификатор типа автоматической операции</param>
        /// <returns>Созданная таблица значений</returns>
        public TableResult GetOperDescrTBPList(int operDescrId)
        {
            return DbLoodsmanSession.WFV_GetOperDescrTBPList<TableResult>(db, operDescrId, MethodResult);
        }
    }
}
