using System.ServiceModel;

namespace Welletec.Plm.AppServer.Contracts.ConfigServer
{
    /// <summary>
    /// Contract with a single operation that returns the Polynom connection string as text.
    /// </summary>
    [ServiceContract]
    public interface IPolynomContract
    {
        /// <summary> 
        /// Получение строки подключения к Polynom 
        /// </summary>
        [OperationContract]
        string GetPolynomConnectionString();
    }
}
