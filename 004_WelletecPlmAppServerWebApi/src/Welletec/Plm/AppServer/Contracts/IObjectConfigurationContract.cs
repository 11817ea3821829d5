/*
 * WCF service contract for configurations of objects built from change groups and their variants.
 * A "current" configuration is read with GetCurrentConfig, replaced with SetCurrentConfig or
 * emptied with ClearCurrentConfig. Named per-version configurations can be copied to and from it
 * with ObjectConfigToCurrentConfig and CurrentConfigToObjectConfig. Change groups hold variants,
 * and AddMemberToChangeVariant and CutMemberFromChangeVariant attach or detach link ids from a
 * variant. Sets of variants travel as one string, as in SetCurrentConfig and
 * GetObjectsForVariants, rather than as arrays.
 */
using Welletec.Plm.AppServer.Contracts.Core;
using System.ServiceModel;

namespace Welletec.Plm.AppServer.Contracts
{
    [ServiceContract]
    public interface IObjectConfigurationContract
    {
        [OperationContract]
        TableResult GetCurrentConfig(int inParams);
        [OperationContract]
        TableResult GetCurrentConfigObjects(int inParams);
        [OperationContract]
        void SetCurrentConfig(string stVariants);
        [OperationContract]
        void ClearCurrentConfig();
        [OperationContract]
        void DelConfigVariant(int inIdItem, int inParams);
        [OperationContract]
        TableResult GetObjectsForChangeGroup(int inIdChangeGroup);
        [OperationContract]
        void SetChangeGroupForObj(int inIdVersion, int inIdChangeGroup, bool boIsBasic);
        [OperationContract]
        void DropChangeGroupForObj(int inIdVersion, int inIdChangeGroup);        
        [OperationContract]
        TableResult GetVariantsForLink(int inIdLink);
        [OperationContract]
        [ComExportNoError]
        void UseCurrentConfig(bool boUseCurrConfig);
        [OperationContract]
        TableResult GetObjectsForVariants(string stIdVariants);

        /// <summary>
        /// OperationContract sits on the getter, so WCF exposes it as an operation named
        /// get_IsUseCurrentConfig. It is typed object, not bool, unlike the flag that
        /// UseCurrentConfig takes.
        /// </summary>
        object IsUseCurrentConfig { [OperationContract] get; }

        #region Конфигурации объектов спецификации

        [OperationContract]
        TableResult GetObjectConfigList(int inIdVersion);

        /// <summary>
        /// Returns object rather than an int id. The variants for the new configuration are passed
        /// in the same string form as stIdVariants elsewhere.
        /// </summary>
        [OperationContract]
        object CreateObjectConfig(int inIdVersion, string stConfigName, string stIdVariants);

        [OperationContract]
        void DropObjectConfig(int inIdConfig);

        [OperationContract]
        void RenameObjectConfig(int inIdConfig, string stNewConfigName);

        [OperationContract]
        TableResult GetObjectConfig(int inIdConfig);

        [OperationContract]
        void ObjectConfigToCurrentConfig(int inIdConfig);

        [OperationContract]
        void CurrentConfigToObjectConfig(int inIdConfig);

        [OperationContract]
        TableResult GetConfigurableObjects(int inIdVersion, int inLevel);

        #endregion

        /// <summary>
        /// Создать вариант для объекта
        /// </summary>
        /// <returns>ИД группы</returns>
        [OperationContract]
        object NewChangeGroup2(int inIdVersion, string stChangeGroupName, int inGroupType);

        /// <summary>
        /// Создать вариант
        /// </summary>
        [OperationContract]
        object NewChangeVariant2(int inIdChangeGroup, string stChangeVariantName, int inIdLinkFirstVariant, bool boIsBasic);

        /// <summary>
        /// Обновить Вариант
        /// </summary>
        [OperationContract]
        void UpChangeGroup2(int inIdChangeGroup, string stNewName, int inGroupType, bool boDel);
        /// <summary>
        /// Has the same parameter list as UpChangeVariant below, yet it is a separate operation.
        /// Its name must stay distinct, because WCF rejects two operations with one name in a
        /// contract unless OperationContract gives a Name.
        /// </summary>
        [OperationContract]
        void UpChangeVariant2(int inIdChangeVariant, string stNewName, bool boIsBasic, bool boDel);

        /// <summary>
        /// Counterpart of NewChangeGroup2 that takes only the version id, with no group name or
        /// group type.
        /// </summary>
        [OperationContract]
        object NewChangeGroup(int inIdVersion);
        [OperationContract]
        void UpChangeGroup(int inIdChangeGroup, string stNewName, bool boDel);
        [OperationContract]
        object NewChangeVariant(int inIdChangeGroup, int inIdLinkFirstVariant);
        [OperationContract]
        void UpChangeVariant(int inIdChangeVariant, string stNewName, bool boIsBasic, bool boDel);
        /// <summary>
        /// This and CutMemberFromChangeVariant change one link's membership in one variant per
        /// call. Both address the variant by its id, as returned in GetChangeVariants.
        /// </summary>
        [OperationContract]
        void AddMemberToChangeVariant(int inIdChangeVariant, int inIdLink);
        [OperationContract]
        void CutMemberFromChangeVariant(int inIdChangeVariant, int inIdLink);
        [OperationContract]
        TableResult GetChangeVariants(int inIdChangeGroup);
    }
}
