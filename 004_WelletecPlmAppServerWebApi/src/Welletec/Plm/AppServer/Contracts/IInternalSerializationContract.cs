using System.Data;
using System.ServiceModel;
using Welletec.Plm.AppServer.Contracts.Core;

namespace Welletec.Plm.AppServer.Contracts
{
    /// <summary>
    /// Obsolete makes the compiler warn wherever this contract is used. The message in the
    /// attribute says what is meant to replace it.
    /// </summary>
    [ServiceContract]

    [System.Obsolete("Добавить в ServerApi собственную (де-)сериализацию табличных данных ServerApi (MethodResultSerializer)")]
    public interface IInternalSerializationContract
    {
        /// <summary>
        /// Метод для совместимости с Акробазой. Он должен отсутвовать в МС для ПЛМВБ тестового контракта
        /// </summary>
        [OperationContract(Name = "SerializeDataTable")]
        [ComExportIgnore]
        TableResult Serialize(DataTable table);
    }
}
