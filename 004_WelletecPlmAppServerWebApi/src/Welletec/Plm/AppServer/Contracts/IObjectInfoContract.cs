/*
 * WCF service contract for reading PLM objects: versions, projects, attributes, links, trees,
 * files and change history. Most operations return a TableResult. An object is addressed in one of
 * three ways: by the type, product and version-number strings; by an int version id; or, where
 * both appear (as in GetInfoAboutVersion and FindPath), by either. Lists of ids arrive either as a
 * single string (stIds, stObjectList) or as int arrays, depending on the operation. Numbered names
 * such as GetPropObjects2 to GetPropObjects4 are separate operations with their own parameters,
 * not overloads.
 */
using Welletec.Plm.AppServer.Contracts.Core;
using Welletec.Plm.AppServer.Contracts.Models;
using System.Collections.Generic;
using System.Data;
using System.ServiceModel;

namespace Welletec.Plm.AppServer.Contracts
{
    [ServiceContract]
    public interface IObjectInfoContract
    {
        /// <summary>
        /// Returns nothing, so its whole effect happens inside the service. inMode selects how the
        /// ids in stIds are handled.
        /// </summary>
        [OperationContract]
        void LoadIds(string stIds, int inMode);

        [OperationContract]
        TableResult CheckUniqueName(string stTypeName, string stProductName);

        [OperationContract]
        TableResult GetProjectList();

        [OperationContract]
        TableResult GetVersionList(string stTypeName, string stProductName);

        [OperationContract]
        TableResult GetInfoAboutVersion(string stTypeName, string stProductName, string stVersionNumber, int inIdVersion, int inMode);

        /// <summary>
        /// Unlike its TableResult neighbours, this returns a DataTable and carries ComExportIgnore.
        /// The out dictionary maps an int key to a PdmProjectFile and is sent back in the reply
        /// alongside the table.
        /// </summary>
        [OperationContract]
        [ComExportIgnore]
        DataTable GetInfoAboutVersion7AsDataTable(string stTypeName, string stProductName, string stVersionNumber, int inIdVersion, out Dictionary<int, PdmProjectFile> lockedFiles);

        /// <summary>
        /// Returns object, not bool. A caller has to check the returned value rather than rely on a
        /// fixed type.
        /// </summary>
        [OperationContract]
        object ExistsObject(string stTypeName, string stProductName, string stVersionNumber, int inIdVersion);

        [OperationContract]
        TableResult GetAttrImageValue(string stTypeName, string stProductName, string stVersionNumber, string stAttrName, int inIdLink);

        /// <summary>
        /// Takes the ids as an int array and a short mode. GetAttrImageValue and
        /// GetAttrImageValueById take one object at a time.
        /// </summary>
        [OperationContract]
        TableResult GetAttrImageValues(short mode, string attrName, int[] ids);

        [OperationContract]
        TableResult FindPath(string stTypeName, string stProductName, string stVersionNumber, int inIdVersion, string stContext);

        [OperationContract]
        TableResult GetAttrImageValueById(int inIdVersion, string stAttrName, int inIdLink);

        [OperationContract]
        TableResult GetPropObjects(string stObjectList, int inParams);

        [OperationContract]
        TableResult GetProjectListEx(bool boWithAttrs);

        [OperationContract]
        TableResult GetVersionList2(int inIdType, string stProduct);

        [OperationContract]
        TableResult GetProjectList2(int inParams);

        [OperationContract]
        TableResult GetPropObjects2(string stObjectList, int inParams);

        [OperationContract]
        TableResult GetAttributesValues(string stAttributes, int inMode, int inParams);

        [OperationContract]
        TableResult GetExistsAttributes(int inMode);

        [OperationContract]
        TableResult GetNextStates(string stIds);

        /// <summary>
        /// Получить расширенный список атрибут-значение текстовых атрибутов объекта по его GUID и имени атрибута
        /// </summary>
        [OperationContract]
        TableResult GetAttrPlainTextValue(int inIdVersion, string stAttrName, int inIdLink);

        [OperationContract]
        TableResult GetAttributesValues2(string stIds, string stAttrIds);

        [OperationContract]
        TableResult GetPropObjects3(string stIds, string stAttrIds);

        [OperationContract]
        TableResult GetInfoAboutVersionsBO(string ids);

        [OperationContract]
        TableResult GetExistsAttributes2(int mode, int attrMode);

        [OperationContract]
        TableResult GetStateNextStatesEx(int objId);

        /// <summary>
        /// The nullable TableResult? here and on GetChildObjectsForAccessTransition marks that
        /// these two may return null. Callers must check before reading rows.
        /// </summary>
        [OperationContract]
        TableResult? GetVersionParents(int versionId);

        [OperationContract]
        TableResult? GetChildObjectsForAccessTransition(int versionId);

        /// <summary>
        /// stLinkTypes limits which link kinds are followed when the tree is built. boWithAttrs
        /// adds attribute data to the rows.
        /// </summary>
        [OperationContract]
        TableResult GetTree(string stTypeName, string stProductName, string stVersionNumber, int inIdVersion, string stLinkTypes, bool boWithAttrs);

        [OperationContract]
        TableResult GetInfoAboutLink(int inIdLink, int inMode);

        [OperationContract]
        TableResult GetLinkAttributes(int inIdNAU);

        [OperationContract]
        TableResult GetLinkedObjectsAndFiles(string stTypeName, string stProductName, string stVersionNumber, string stLinkType, bool boFullLink, bool boViewOnlyDocuments);

        [OperationContract]
        TableResult GetLinkedFast(int inIdVersion, string stLinkType, bool boInverse);

        /// <summary>
        /// Many flags shape one call. boInverse reverses the link direction, and boFullNAU,
        /// boGroupByProduct and boForTree change the row set, so two callers passing different
        /// flags get differently shaped tables.
        /// </summary>
        [OperationContract]
        TableResult GetLinkedObjects(string stTypeName, string stProductName, string stVersionNumber, string stLink, bool boInverse, bool boFullNAU, bool boGroupByProduct, bool boForTree);

        [OperationContract]
        TableResult GetLinkedObjectsEx(string stTypeName, string stProductName, string stVersionNumber, int inIdVersion, string stLinkType, bool boInverse, bool boFullLink, bool boGroupByProduct);

        [OperationContract]
        TableResult GetLinkedFast2(int inIdVersion, string stLinkType, bool boInverse);

        [OperationContract]
        TableResult GetLinks(int inIdVersion1, int inIdVersion2);

        [OperationContract]
        TableResult GetLinkedObjects2(int inIdVersion, string stLinkType, bool boInverse, bool boFullLink, bool boGroupByProduct);

        [OperationContract]
        TableResult GetAllLinkedObjects(string stIds, int inParams);

        /// <summary>
        /// Batch form in which object ids and link-type ids are both packed into strings. The
        /// attribute form below adds a third string of attribute ids.
        /// </summary>
        [OperationContract]
        TableResult GetLinkedObjectsForObjects(string stObjectsIds, string stLinksTypesIds, bool boInverse);

        [OperationContract]
        TableResult GetLinkedObjectsAttrsForObjects(string stIds, string stLinksTypesIds, string stAttrsIds, bool boInverse);

        [OperationContract]
        TableResult GetLinkAttributes2(int linkId, int mode);

        /// <summary>
        /// Takes ids as an int array instead of a packed string, unlike GetLinkedObjectsForObjects.
        /// </summary>
        [OperationContract]
        TableResult GetLinkedObjectsForObjectsFast(int[] ids);

        [OperationContract]
        TableResult GetTree2(int inIdVersion, string stLinkTypes, int inParams);

        [OperationContract]
        TableResult GetLObjs(int inIdVersion, bool boInverse);

        [OperationContract]
        TableResult GetFullTree(string stIds, int inParams);

        [OperationContract]
        TableResult GetPropObjects4(string objectIds);

        [OperationContract]
        TableResult GetOriginalAttributes(string objectIds, string attrIds, int mode);

        [OperationContract]
        TableResult GetOriginalLinkAttributes(string linkIds, string attrIds, int mode);

        /// <summary>
        /// History is filtered by category string, by a dateFrom to dateTo range and by inUser. All
        /// five arguments are required, since DateTime cannot be null.
        /// </summary>
        [OperationContract]
        TableResult GetObjectChangeHistory(int id, string stCategories, System.DateTime dateFrom, System.DateTime dateTo, int inUser);

        /// <summary>
        /// Marked ComExportIgnore. Returns a plain int version id resolved from the type, product
        /// and version-number strings, so it serves as the bridge from name-based to id-based
        /// operations.
        /// </summary>
        [OperationContract]
        [ComExportIgnore]
        int GetVersionId(string typeName, string productName, string versionNumber);

        [OperationContract]
        TableResult GetFilesByNames(string[] arrNameFiles);

        [OperationContract]
        TableResult GetSpecInfoForVersions(string consumer, int[] ids);

        [OperationContract]
        TableResult GetSpecInfoForLinks(string consumer, int[] ids);

        [OperationContract]
        TableResult GetSpecInfoForMainByIds(string consumer, int[] ids);

        /// <summary>
        /// Each entry in mains is an untyped object. The name indicates each identifies a main
        /// object by type id and key attribute, unlike the int-array forms beside it.
        /// </summary>
        [OperationContract]
        TableResult GetSpecInfoForMainByTypeIdAndKeyAttr(string consumer, object[] mains);
        [OperationContract]
        TableResult GetAbsEntriesBorrows(int[] absEntryIds);
        /// <summary>
        /// Позиция ABS входов связей либо сообщение, почему её нет.
        /// </summary>
        [OperationContract]
        string GetAbsEntryPlacement(int[] linkEntryIds);
        [OperationContract]
        TableResult GetInfoAboutLinks(int[] linkIds, int mode);
        [OperationContract]
        TableResult GetInfoAboutVersionByGuid(string[] guids);
        [OperationContract]
        TableResult GetLinkEntriesAttributes(int[] linkEntryIds);
        [OperationContract]
        TableResult GetLinksEntries(int[] linkIds);
        [OperationContract]
        TableResult GetRightsToDeleteVersions(int[] versionIds);
        [OperationContract]
        TableResult GetVersionBOLocation(int versionId);
        [OperationContract]
        TableResult GetVersionListByMainId(int mainId);
        /// <summary>
        /// These two operations return Web API DTO types, not TableResult, so their shape is fixed
        /// by those classes rather than by table columns.
        /// </summary>
        [OperationContract]
        Welletec.Plm.AppServer.WebApi.DTO.ObjectInfo.GetClassificationPropertiesOutputDto GetClassificationProperties_WebApi(string location);
        [OperationContract]
        IEnumerable<Welletec.Plm.AppServer.WebApi.DTO.ObjectInfo.GetAllPolynomPropertiesOutputDto> GetAllPolynomProperties_WebApi();
    }
}
