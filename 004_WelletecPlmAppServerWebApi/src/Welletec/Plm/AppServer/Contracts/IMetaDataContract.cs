/*
 * Declares the WCF read operations for database metadata: attributes, types, states and state
 * transitions, links, cards, users and groups, input masks and templates, use cases and access
 * rights. Most operations return TableResult. GetDatabaseProperties and GetUserInfo instead return
 * a DataTable and carry ComExportIgnore, next to TableResult operations covering similar ground.
 * Inputs mix string names (type, link, card) with int ids, and many calls add an int mode that
 * chooses the result.
 */
using System.Data;
using System.ServiceModel;
using Welletec.Plm.AppServer.Contracts.Core;

namespace Welletec.Plm.AppServer.Contracts
{
    [ServiceContract]
    public interface IMetaDataContract
    {
        [OperationContract]
        TableResult GetAttributeList();

        /// <summary>
        /// Identified by the attribute name string and an int mode.
        /// </summary>
        [OperationContract]
        TableResult GetInfoAboutAttribute(string stAttrName, int mode);

        [OperationContract]
        TableResult GetDBProperties();

        /// <summary>
        /// Returns a DataTable and takes no mode, whereas GetDBPropertiesEx further down takes an
        /// int mode.
        /// </summary>
        [OperationContract]
        [ComExportIgnore]
        DataTable GetDatabaseProperties();

        [OperationContract]
        TableResult GetTypeList();

        [OperationContract]
        TableResult GetStateList();

        /// <summary>
        /// Looked up by the type name string, while the mask and template calls below take int type
        /// ids.
        /// </summary>
        [OperationContract]
        TableResult GetInfoAboutType(string stTypeName, int mode);

        /// <summary>
        /// The type and link are all given as name strings; GetLinkAttrForTypes2 takes the same
        /// three plus an int mode.
        /// </summary>
        [OperationContract]
        TableResult GetLinkAttrForTypes(string stParentType, string stChildType, string stLink);

        [OperationContract]
        TableResult GetMeasureListForLink(string stParentType, string stChildType, string stLinkType);

        [OperationContract]
        TableResult GetLinkList();

        [OperationContract]
        TableResult GetLinkListEx();

        [OperationContract]
        TableResult GetUserGroupList();

        [OperationContract]
        TableResult GetInfoAboutCard(string stCardName, int inMode);

        [OperationContract]
        TableResult GetInfoAboutCurrentBase(int mode);

        [OperationContract]
        TableResult GetUserList();

        [OperationContract]
        TableResult GetInfoAboutCurrentUser();

        /// <summary>
        /// Returns a DataTable, while GetInfoAboutCurrentUser returns a TableResult; neither takes
        /// arguments.
        /// </summary>
        [OperationContract]
        [ComExportIgnore]
        DataTable GetUserInfo();

        [OperationContract]
        TableResult GetInputMasksForType(int inIdType);

        /// <summary>
        /// Narrows GetInputMasksForType to one attribute of the type.
        /// </summary>
        [OperationContract]
        TableResult GetInputMasksForTypeAttr(int inIdType, int inIdAttribute);

        [OperationContract]
        TableResult GetInfoAboutUseCase(int inIdUseCase);

        [OperationContract]
        TableResult GetUseCaseConditions(int inIdUseCase);

        /// <summary>
        /// Keyed by three int ids: proxy, object type and document type. GetProxyUseCasesAndRules
        /// takes the same kind of ids plus an int command.
        /// </summary>
        [OperationContract]
        TableResult GetProxyUseCases(int inIdProxy, int inIdObjType, int inIdDocType);

        [OperationContract]
        TableResult GetTypeStateAccess(int inTypeId, int inStateId);

        [OperationContract]
        TableResult GetInputTemplates();

        /// <summary>
        /// The template lookups differ by key: none (GetInputTemplates), type only, attribute only,
        /// type and attribute, and for link attributes the four names in GetTypeLinkAttrTemplates.
        /// </summary>
        [OperationContract]
        TableResult GetKeyAttrTemplates(int inTypeId);

        [OperationContract]
        TableResult GetAttrTemplates(int inAttrId);

        [OperationContract]
        TableResult GetTypeAttrTemplates(int inTypeId, int inAttrId);

        [OperationContract]
        TableResult GetTypeListEx();

        /// <summary>
        /// GetStatePrevStates and GetStateNextStates take the same type and state id pair, giving
        /// the states before and after one state of one type.
        /// </summary>
        [OperationContract]
        TableResult GetStatePrevStates(int idType, int idState);

        [OperationContract]
        TableResult GetStateNextStates(int idType, int idState);

        [OperationContract]
        TableResult cfgGetTypes();

        /// <summary>
        /// Takes the same type and state ids as GetTypeStateAccess.
        /// </summary>
        [OperationContract]
        TableResult GetTypeStateAccess2(int idType, int idState);

        [OperationContract]
        TableResult GetUsersByPosition(int positionId);

        /// <summary>
        /// The department and position check lists are passed as single strings.
        /// </summary>
        [OperationContract]
        TableResult CheckActorInSubject(int subjectId, string departmentCheckList, string positionCheckList);

        /// <summary>
        /// Returns a plain int for a pair of subjects, each given as an id plus a type code.
        /// </summary>
        [OperationContract]
        int CheckSubjectInSubject(int Subject1Id, int Subject1Type, int Subject2Id, int Subject2Type);

        /// <summary>
        /// The mode-taking variant of GetAttributeList.
        /// </summary>
        [OperationContract]
        TableResult GetAttributeList2(int mode);

        [OperationContract]
        TableResult GetLinkAttrForTypes2(string parentType, string childType, string linkType, int mode);

        [OperationContract]
        TableResult GetDocumentViewerClass(string docType);

        [OperationContract]
        TableResult GetDBPropertiesEx(int mode);

        [OperationContract]
        TableResult GetObligateStateTransSignRoles(int inIdStateTrans);

        [OperationContract]
        TableResult GetStateTransitions();

        [OperationContract]
        TableResult GetTypeLinkAttrTemplates(string parentType, string childType, string linkType, string attribute);
        [OperationContract]
        TableResult GetDocCodes(int typeId);
        [OperationContract]
        TableResult GetProxyUseCasesAndRules(int proxyId, int parentTypeId, int docTypeId, int command);
        [OperationContract]
        TableResult GetTypesSort(int typeId, int linkId);
        [OperationContract]
        TableResult GetTypeInputTemplates(int typeId);
        [OperationContract]
        TableResult GetLinkAttrInputTemplates();
        /// <summary>
        /// GetAllTypeAttrs and GetAllTypeLinkAttrs each take two int modes, the second one in both
        /// being abstractMode.
        /// </summary>
        [OperationContract]
        TableResult GetAllTypeAttrs(int documentMode, int abstractMode);

        [OperationContract]
        TableResult GetAllTypeLinkAttrs(int linkTypeMode, int abstractMode);
    }
}
