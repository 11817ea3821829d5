/*
 * Declares the WCF operations for user sets and their find patterns. Most operations address a
 * user set by its name together with a database name. Updates carry a group name with an int group
 * operation and a delete flag.
 */
using Welletec.Plm.AppServer.Contracts.Attributes;
using System.ServiceModel;

namespace Welletec.Plm.AppServer.Contracts
{
    [ServiceContract]
    public interface IUserSetContract
    {
        [OperationContract]
        void NewUserSet(string stUserSet, string stDBName, string stParentUserSet);

        /// <summary>
        /// Takes the same arguments as UpUserSet and adds inAccess at the end.
        /// </summary>
        [OperationContract]
        void UpUserSetEx(string stUserSetName, string stDBName, string stNewUserSetName, string stGroupName, int inGroupOperation, bool boDel, int inAccess);

        /// <summary>
        /// A find pattern is defined by separate type, product, version, state, attribute and
        /// project patterns; inIdPattern, boActive and boDel follow them.
        /// </summary>
        [OperationContract]
        void UpFindPattern(string stFindPattern, string stUserSet, string stDBName, string stTypePattern, string stProductPattern, string stVersionPattern, string stStatePattern, string stAttrPattern, string stProjectPattern, int inIdPattern, bool boActive, bool boDel);

        [OperationContract]
        void UpUserSet(string stUserSetName, string stDBName, string stNewUserSetName, string stGroupName, int inGroupOperation, bool boDel);

        [OperationContract]
        TableResult GetUserSetList();

        [OperationContract]
        TableResult GetInfoAboutUserSet(string stUserSet, string stDBName, int inMode);

        /// <summary>
        /// Unlike the other lookups, this takes no database name and an int parameter set instead.
        /// </summary>
        [OperationContract]
        TableResult OpenUserSet2(string stUserSet, int inParams);


        /// <summary>
        /// Returns object, whereas the other user-set writes return nothing.
        /// </summary>
        [OperationContract]
        // Set user set primary pattern (Sets .xml)
        object SetUserSetPattern(string userSetName, string dbName, string xmlPattern);
    }
}
