/*
 * Declares the WCF contract for operation descriptions keyed by an int id. There are two write
 * paths. InsUpdAutoOperation passes its id both ways through a ref object, which WCF sends in and
 * returns in the reply. CreateAutoOperation and UpdateAutoOperation use typed arguments, and
 * CreateAutoOperation returns the new id as an int. SetOperAccessible and AddOperParams act on an
 * existing id.
 */
using Welletec.Plm.AppServer.Contracts.Core;
using System.ServiceModel;

namespace Welletec.Plm.AppServer.Contracts.WorkFlow
{
    [ServiceContract]
    public interface IAutoOperationContract
    {
        [OperationContract]
        void AddOperParams(
                int inIdOper, 
                [ComExportByRef]
                object stParams);

        [OperationContract]
        void DeleteAutoOperation(int inIdAutoOp);

        [OperationContract]
        TableResult GetAutoOperationList(int inRegime);

        /// <summary>
        /// The script is an untyped object marked ComExportByRef. The resulting id comes back in
        /// vaIdOper, so callers read it after the call returns.
        /// </summary>
        [OperationContract]
        void InsUpdAutoOperation(
            string stName, 
            int inType, 
            int inIsAccess,
            int inIsSystem, 
            [ComExportByRef]
            object stScript, 
            ref object vaIdOper);

        [OperationContract]
        void SetOperAccessible(int inIdOper, int inIsAccess);

        /// <summary>
        /// Получить  список ролей исполнителей описаний операций по Id операции
        /// </summary>
        /// <param name="operDescrId">уникальный идентификатор описания операции</param>
        [OperationContract]
        TableResult GetOperDescrTBPList(int operDescrId);

        /// <summary>
        /// Создать описание операции; возвращает его идентификатор
        /// </summary>
        [OperationContract]
        int CreateAutoOperation(string name, int type, bool isAllowed, string handlerId, string script, bool isFinishing);

        /// <summary>
        /// Изменить описание операции
        /// </summary>
        [OperationContract]
        void UpdateAutoOperation(int id, string name, int type, bool isAllowed, string handlerId, string script, bool isFinishing);
    }
}
