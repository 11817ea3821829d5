/*
 * WCF service contract for access rights on object versions: granting, revoking and reading
 * privileges. Single-version changes go through UpGrantOnVersion or UpGrantOnVersion2 with a boDel
 * flag. Batch changes take arrays of untyped objects, and reads take ids packed into a string.
 */
using Welletec.Plm.AppServer.Contracts.Core;
using System.ServiceModel;

namespace Welletec.Plm.AppServer.Contracts
{
    [ServiceContract]
    public interface IObjectPrivilegesContract
    {
        #region AccessManagement - используется мобильным клиентом

        /// <summary>
        /// Identifies the version and the org unit by name strings. Privileges are an int value
        /// with a finish DateTime. A grant and a removal share this one operation, chosen by boDel.
        /// </summary>
        [OperationContract]
        void UpGrantOnVersion(string stTypeName, string stProductName, string stVersionNumber, string stOrgUnitName, int inPriveleges, System.DateTime daFinishTime, bool boDel);

        [OperationContract]
        TableResult GetPrivilegesForObjects(string stIds, int mode);

        /// <summary>
        /// Records are passed as object[]. Their layout is not fixed by the signature, so client
        /// and service must agree on it. The R variant below has the same shape.
        /// </summary>
        [OperationContract]
        TableResult GrantRightsForObjects(object[] objects);
        [OperationContract]
        TableResult GrantRightsForObjectsR(object[] objects);
        [OperationContract]
        TableResult RevokeRightsForObjects(object[] objects);

        /// <summary>
        /// Unlike UpGrantOnVersion, this accepts a version id next to the name strings and names
        /// the subject by id and type, with no finish time.
        /// </summary>
        [OperationContract]
        void UpGrantOnVersion2(string stType, string stProduct, string stVersion, int inVersionId, int inIdSubject, int inSubjectType, int inPriveleges, bool boDel);

        [OperationContract]
        TableResult GrantRightsForObjects2(object[] AccessRecs);
        [OperationContract]
        TableResult RevokeRightsForObjects2(object[] AccessRecs);

        [OperationContract]
        TableResult GetInfoAboutVersionsPrivileges(string stIds);

        [OperationContract]
        TableResult GetInfoAboutVersionsPrivileges2(string stIds);

        
        /// <summary>
        /// Получить права пользователя на версию по всем достижимым этапам
        /// </summary>
        /// <param name="versionId">Идентификатор версии</param>
        /// <param name="userId">Идентификатор пользователя</param>
        /// <returns>Строчки представляют собой различные комбинации прав</returns>
        [OperationContract]
        TableResult GetVersionPrivilegesByStages(int versionId, int userId);

        /// <summary>
        /// Takes a single id and returns nothing. The rows it addresses come from
        /// GetVersionPrivilegesByStages.
        /// </summary>
        [OperationContract]
        void DeletePrivilegesByStages(int Id);
        [OperationContract]
        TableResult GetInfoAboutVersionsPrivileges3(string versionIds);

        #endregion
    }
}
