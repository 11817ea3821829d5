/*
 * Declares the WCF operations for business-process attribute metadata. Creation returns an int,
 * update and delete address an attribute by an int id, and the listing comes back as a
 * TableResult.
 */
using Welletec.Plm.AppServer.Contracts.Attributes;
using System.ServiceModel;

namespace Welletec.Plm.AppServer.Contracts.ConfigServer
{
    [ServiceContract]
    public interface IBProcAttributeMetaDataContract
    {
        [OperationContract]
        int NewBProcAttribute(string name, int attrType, string list, bool onlyListItems);
        [OperationContract]
        void UpdateBProcAttribute(int id, string name, int attrType, string list, bool onlyListItems);
        [OperationContract]
        void DeleteBProcAttribute(int id);
        [OperationContract]
        TableResult GetBProcAttributes();
    }
}
