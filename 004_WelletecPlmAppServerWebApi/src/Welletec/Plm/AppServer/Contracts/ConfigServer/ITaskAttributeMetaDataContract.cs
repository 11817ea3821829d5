using System.ServiceModel;
using Welletec.Plm.AppServer.Contracts.Core;

namespace Welletec.Plm.AppServer.Contracts.ConfigServer
{
    /// <summary>
    /// On the wire the contract is called ISuprMetaDataContract, not the interface name. Renaming
    /// the interface is harmless, but changing Name breaks existing clients. Operations keep the su
    /// prefix as they stand.
    /// </summary>
    [ServiceContract(Name = "ISuprMetaDataContract")]
    public interface ITaskAttributeMetaDataContract
    {
        /// <summary>
        /// Создание и возврат ID_ATTR нового доп атрибута для планировщика задач
        /// </summary>
        [OperationContract]
        int suNewTaskAttribute(
                string name,
                int attrType,
                string list,
                bool onlyListItems);

        /// <summary>
        /// Обновляет (не создает!) доп атрибут для планировщика
        /// </summary>
        [OperationContract]
        void suUpdateTaskAttribute(
            int id,
            string name,
            int attrType,
            string list,
            bool onlyListItems);

        /// <summary>
        /// Обновляет информацию о том, для чего используется доп атрибут для 
        /// планировщика задач
        /// </summary>
        [OperationContract]
        void suSetTaskAttributeUsed(int id, int usedFor);

        /// <summary>
        /// Удаляет информацию о доп атрибутах для планировщика задач 
        /// </summary>
        [OperationContract]
        void suDeleteTaskAttribute(int id);

        /// <summary>
        /// Возвращает список доп атрибутов по их id
        /// </summary>
        [OperationContract]
        TableResult suGetTaskPlanAttributes(int usedFor);

        /// <summary>
        /// Возвращает список доп атрибутов для планировщика задач
        /// </summary>
        [OperationContract]
        TableResult suGetTaskAttributes();
    }
}
