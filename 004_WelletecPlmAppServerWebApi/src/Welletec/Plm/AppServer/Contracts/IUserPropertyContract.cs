/*
 * Declares the WCF operations for named properties whose values are raw byte arrays; no operation
 * takes a user argument.
 */
using Welletec.Plm.AppServer.Contracts.Attributes;
using System.ServiceModel;

namespace Welletec.Plm.AppServer.Contracts
{
    [ServiceContract]
    public interface IUserPropertyContract
    {
        [OperationContract]
		void SetUserProperty(string AttrName, byte[] PropertyValue);

		[OperationContract]
		byte[] GetUserProperty(string name);

        [OperationContract]
        void DelUserProperty(string AttrName);
    }
}
