using System.ServiceModel;
using Welletec.Plm.AppServer.Contracts.Models;


namespace Welletec.Plm.AppServer.Contracts
{
    /// <summary>
    /// Интфейс для выполнения сравнения структур изделий.
    /// </summary>
    [ServiceContract]
    public interface IComparisonStructuresContract
    {
        /// <summary>
        /// Возвращает общие настройки для сравнения.
        /// </summary>
        [OperationContract(IsOneWay = false)]
        TableResult CheckCompareSettings();

        /// <summary>
        /// Compares the structure identified by comparableId against the structure identified by
        /// etalonId. Each side takes its own parameter string, and idRule selects the comparison
        /// rule.
        /// </summary>
        [OperationContract(IsOneWay = false)]
        string CompareStructures(int comparableId, string comparedParams, int etalonId, string etalonParams, string idRule);
    }
}
