/*
 * Declares a WCF service contract for editing objects, their versions, links, link entries,
 * attribute values and states. It holds no state or logic, and every member carries
 * OperationContract. Single-item operations find an object either by type, product and version
 * strings or by an integer id. Batch operations take arrays or lists and return a TableResult.
 * Overloaded methods get distinct operation Names, because WCF needs each operation name in a
 * contract to be unique. The preview, create, complete and rollback members share the
 * NewObjectProperties, PdmProjectFile and IPdmFile types, so their inputs and out results line up
 * by type.
 */
using System;
using System.Collections.Generic;
using System.Runtime;
using System.Runtime.Serialization.Json;
using System.ServiceModel;
using CSharpFunctionalExtensions;
using System.Text.Json;
using Welletec.Plm.AppServer.Contracts.Models;
using Welletec.Plm.AppServer.Contracts.Core;

namespace Welletec.Plm.AppServer.Contracts
{
    /// <summary>
    /// ServiceContract exposes the interface through WCF. Operation names default to the method
    /// name, so a new overload must set its own OperationContract Name, as CreateCopy, ChangeType
    /// and PreviewCreateCopy do below.
    /// </summary>
    [ServiceContract]
    public interface IEditObjectContract
    {
        /// <summary>
        /// Returns an untyped Object, so callers must check the runtime value. inProject is an
        /// Int32 here, while IsProject takes a Boolean.
        /// </summary>
        [OperationContract]
        Object NewObject(String stTypeName, String stStateName, String stKeyAttr, Int32 inProject);
        /// <summary>
        /// Unlike NewObject, this takes separate product and version strings instead of one
        /// stKeyAttr, and it returns an Int32.
        /// </summary>
        [OperationContract]
        Int32 NewObjectEx(String type, String product, String version, String state, Int32 isProject);
        /// <summary>
        /// Each end of the link is given twice: by integer id and by type, product and version
        /// strings. The quantities are untyped Object values, unlike the double quantities of
        /// AddLinkEntry.
        /// </summary>
        [OperationContract]
        Int32 NewLink(Int32 inParentObjId, String stParentType, String stParentProduct, String stParentVersion, Int32 inChildObjId, String stChildType, String stChildProduct, String stChildVersion, Object inMinQuantity, Object inMaxQuantity, String stIdUnit, String stLinkType);
        /// <summary>
        /// Finds both ends only by type, product and number strings plus inIdNAU. The same call
        /// also takes boDel and stLink. UpLinkAttrValue uses the same addressing for link
        /// attributes.
        /// </summary>
        [OperationContract]
        Object UpLink(String stParentType, String stParentProduct, String stParentNumber, String stChildType, String stChildProduct, String stChildNumber, Int32 inIdNAU, Object inMinQuantity, Object inMaxQuantity, String stIdUnit, Boolean boDel, String stLink);
        /// <summary>
        /// The file list is an untyped Object[]. NewVersionEx takes the same parameters plus one
        /// Int32 inParams.
        /// </summary>
        [OperationContract]
        Object NewVersion(String stTypeName, String stProductName, String stOldNumber, String stStateName, Object[] vaFileList, Int32 inGroup);
        /// <summary>
        /// Finds the version by three strings. UpAttrValueById takes the same value, unit and boDel
        /// parameters but finds the version by inIdVersion.
        /// </summary>
        [OperationContract]
        void UpAttrValue(String stTypeName, String stProductName, String stVersionNumber, String stAttrName, Object vaAttrValue, String stIdUnit, Boolean boDel);
        [OperationContract]
        void UpLinkAttrValue(String stParentType, String stParentProduct, String stParentVersion, String stChildType, String stChildProduct, String stChildVersion, Int32 inIdNAU, String stAttrName, Object vaAttrValue, String stIdUnit, Boolean boDel, String stLink);
        [OperationContract]
        Int32 MoveLinkToVersion(Int32 linkId, Int32 versionId);
        [OperationContract]
        void IsProject(String stTypeName, String stProductName, Boolean boIsProject);
        [OperationContract]
        void UpdateStateOnObject(String stTypeName, String stProductName, String stVersionNumber, String stStateName);
        [OperationContract]
        Object InsertObject(String stParentType, String stParentProduct, String stParentVersion, String stTypeName, String stProductName, String stVersionNumber, String stLink, String stStateName, Boolean boKeyInsert);
        [OperationContract]
        void KillVersion(String stTypeName, String stProductName, String stVersionNumber);
        [OperationContract]
        Object UpObject(String stTypeName, String stProductName, String stNewName);
        [OperationContract]
        Object NewVersionEx(String stTypeName, String stProductName, String stOldNumber, String stStateName, Object[] vaFileList, Int32 inGroup, Int32 inParams);
        /// <summary>
        /// The public CreateCopy returns Object and takes an untyped file list. The
        /// CreateCopy_Internal overload takes typed options and files and adds out results.
        /// </summary>
        [OperationContract]
        Object CreateCopy(Int32 inIdVersion, String stProductName, String stStateName, Object[] vaFileList, Int32 inParams);
        [OperationContract]
        void UpAttrValueById(Int32 inIdVersion, String stAttrName, Object vaAttrValue, String stIdUnit, Boolean boDel);
        [OperationContract]
        void KillVersionById(Int32 inIdVersion);
        [OperationContract]
        void UpdateStateOnObjectById(Int32 inIdVersion, String stStateName);

        /// <summary>
        /// The public ChangeType takes boOnlyReport and an Int32 inParams. ChangeType_Internal
        /// instead takes ChangeTypeOptions and reports filesToDelete through an out list.
        /// </summary>
        [OperationContract]
        TableResult ChangeType(String stTypeName, String stProductName, String stNewTypeName, Boolean boOnlyReport, Int32 inParams);
        /// <summary>
        /// The version ids arrive packed in one string, stIds. This contract does not fix the
        /// separator or format.
        /// </summary>
        [OperationContract]
        TableResult KillVersions(String stIds, Int32 inParams);
        /// <summary>
        /// Takes its ids the same way as KillVersions. The target state is an Int32 id here, not a
        /// state name as in UpdateStateOnObject.
        /// </summary>
        [OperationContract]
        TableResult UpdateStates(String stIds, Int32 inIdState);
        /// <summary>
        /// NewObject2, CreateCopy2 and the attribute and link batch calls below take untyped
        /// Object[] items. The element layout is agreed outside this interface, and each call
        /// returns a TableResult.
        /// </summary>
        [OperationContract]
        TableResult NewObject2(Object[] objects);
        [OperationContract]
        TableResult CreateCopy2(Object[] objects);
        [OperationContract]
        TableResult AddAttrValues(Object[] attrs);
        [OperationContract]
        TableResult DelAttrValues(Object[] attrs);
        [OperationContract]
        TableResult AddLinks(Object[] links);
        [OperationContract]
        TableResult UpdLinks(Object[] links);
        /// <summary>
        /// Takes plain Int32 ids, unlike the Object[] items of AddLinks and UpdLinks.
        /// </summary>
        [OperationContract]
        TableResult DelLinks(Int32[] links);
        [OperationContract]
        TableResult AddLinkAttrValues(Object[] attrs);
        [OperationContract]
        TableResult DelLinkAttrValues(Object[] attrs);
        /// <summary>
        /// Has no return value; its only result is the out copyParameters. Each tuple holds an
        /// IPdmFile, a FilePath and a list of PdmProjectFile pairs.
        /// </summary>
        [ComExportIgnore]
        [OperationContract]
        void PreviewCreateVersion(Int32 sourceVersion, Int32 rank, String initialState, NewVersionOptions options, List<FileCopyInfo> baseVersionFiles, out List<Tuple<IPdmFile, FilePath, List<Tuple<PdmProjectFile, PdmProjectFile>>>> copyParameters);
        /// <summary>
        /// Differs from the preview by the isWeb flag, an Int32 return value and out newObjects
        /// keyed by Int32. In its copyParameters, the second tuple item is a PdmProjectFile instead
        /// of a FilePath.
        /// </summary>
        [ComExportIgnore]
        [OperationContract(Name="CreateVersion_Internal")]
        Int32 CreateVersion(Int32 sourceVersion, Int32 rank, String initialState, NewVersionOptions options, List<FileCopyInfo> files, Boolean isWeb, out Dictionary<Int32, NewObjectProperties> newObjects, out List<Tuple<IPdmFile, PdmProjectFile, List<Tuple<PdmProjectFile, PdmProjectFile>>>> copyParameters);
        /// <summary>
        /// Both PreviewCreateCopy overloads set a Name, so the single and batch forms stay separate
        /// WCF operations.
        /// </summary>
        [ComExportIgnore]
        [OperationContract(Name="PreviewCreateCopy_Single")]
        void PreviewCreateCopy(Int32 baseVersionId, String newName, String newState, CreateCopyOptions options, List<FileCopyInfo> files, out List<Tuple<IPdmFile, FilePath, List<Tuple<PdmProjectFile, PdmProjectFile>>>> fileProperties);
        [ComExportIgnore]
        [OperationContract(Name="PreviewCreateCopy_Batch")]
        void PreviewCreateCopy(List<CopyInfo> objects, out List<Tuple<IPdmFile, FilePath, List<Tuple<PdmProjectFile, PdmProjectFile>>>> copyParameters);
        /// <summary>
        /// Has the same out shape as CreateVersion_Internal: newObjects keyed by Int32, plus copy
        /// tuples.
        /// </summary>
        [ComExportIgnore]
        [OperationContract(Name="CreateCopy_Internal")]
        Int32 CreateCopy(Int32 baseVersionId, String newName, String newState, CreateCopyOptions options, List<FileCopyInfo> files, Boolean isWeb, out Dictionary<Int32, NewObjectProperties> newObjects, out List<Tuple<IPdmFile, PdmProjectFile, List<Tuple<PdmProjectFile, PdmProjectFile>>>> copyParameters);
        /// <summary>
        /// The list element type matches the values of newObjects returned by
        /// CreateVersion_Internal, CreateCopy_Internal and CreateCopies.
        /// </summary>
        [OperationContract]
        [ComExportIgnore]
        void CompleteVersionCreation(List<NewObjectProperties> objects);
        /// <summary>
        /// Besides the objects, it takes the affected files and a reason string. It reports
        /// revertedFiles as pairs of PdmProjectFile.
        /// </summary>
        [OperationContract]
        [ComExportIgnore]
        void RollbackVersionCreation(List<NewObjectProperties> objects, List<PdmProjectFile> affectedFiles, String reason, out List<Tuple<PdmProjectFile, PdmProjectFile>> revertedFiles);
        /// <summary>
        /// The batch form over CopyInfo. It returns a TableResult plus the same two out collections
        /// as CreateCopy_Internal.
        /// </summary>
        [OperationContract]
        [ComExportIgnore]
        TableResult CreateCopies(List<CopyInfo> objectsToCopy, out Dictionary<Int32, NewObjectProperties> newObjects, out List<Tuple<IPdmFile, PdmProjectFile, List<Tuple<PdmProjectFile, PdmProjectFile>>>> copyParameters);
        [OperationContract(Name="ChangeType_Internal")]
        [ComExportIgnore]
        TableResult ChangeType(String type, String product, String newType, Boolean reportOnly, ChangeTypeOptions options, out List<PdmProjectFile> filesToDelete);
        /// <summary>
        /// UpdateVersionNumber and SetParentVersionDirectly work purely on integer ids, without the
        /// type/product/version lookup the older calls use.
        /// </summary>
        [OperationContract]
        void UpdateVersionNumber(Int32 versionId, String versionNumber);
        [OperationContract]
        void SetParentVersionDirectly(Int32 parentId, Int32 childId);
        /// <summary>
        /// The spec-info setters all take a consumer string and a raw Byte[]. They differ only in
        /// how the target is found: by version id, link id, main id, or type id plus keyAttr.
        /// </summary>
        [OperationContract]
        void SetVersionSpecInfo(String consumer, Int32 versionId, Byte[] specInfo);
        [OperationContract]
        void SetLinkSpecInfo(String consumer, Int32 linkId, Byte[] specInfo);
        [OperationContract]
        void SetMainSpecInfoById(String consumer, Int32 mainId, Byte[] specInfo);
        [OperationContract]
        void SetMainSpecInfoByTypeIdAndKeyAttr(String consumer, Int32 typeId, String keyAttr, Byte[] specInfo);
        /// <summary>
        /// Sets a display name for an attribute on an Id. SetLinkAttrDisplayValue does the same for
        /// a link.
        /// </summary>
        [OperationContract]
        void SetAttrDisplayValue(Int32 Id, String attrName, String attrDisplayName);
        [OperationContract]
        void SetLinkAttrDisplayValue(Int32 linkId, String attrName, String attrDisplayName);

        /// <summary>
        /// Source and target link entries are given as Int32 id arrays, next to their version ids.
        /// </summary>
        [OperationContract]
        TableResult CreateAbsEntryBorrow(int sourceVersionId, int[] sourceLinkEntryIds, int targetVersionId, int[] targetLinkEntryIds);
        /// <summary>
        /// Unlike CreateAbsEntryBorrow, the link entry paths arrive as strings and the result is a
        /// single int. ChangeAbsEntriesBorrows takes its target path as int[].
        /// </summary>
        [OperationContract]
        int CreateAbsEntriesBorrows(int rootSourceVersionId, string sourceLinkEntriesPaths, int rootTargetVersionId, string targetLinkEntriesPath, string linkName, int mode, int versionId, int parentTargetVersionId);
        [OperationContract]
        void DeleteAbsEntry(int absEntryId);
        /// <summary>
        /// newBoObject - описание объекта внешней системы (текст); возвращает идентификатор версии.
        /// </summary>
        [OperationContract]
        int NewBoObject(string newBoObject);
        /// <summary>
        /// NewBoObject takes one text description; this call takes type, location and
        /// manyToOneProduct as separate values, plus a withLinks flag.
        /// </summary>
        [OperationContract]
        int CreateBoObject(string type, string location, string manyToOneProduct, bool withLinks);
        [OperationContract]
        void UpdateBoObject(string updatedBoObject, int versionId);
        /// <summary>
        /// Has the same value, unit and delete parameters as UpAttrValueById, plus bindingRuleId
        /// and location.
        /// </summary>
        [OperationContract]
        void UpAttrValueForBoById(int versionId, string attrName, object attrValue, string unitId, bool delete, int bindingRuleId, string location);
        /// <summary>
        /// Finds the link by linkId. It also carries linkType, bindingRuleId and location.
        /// </summary>
        [OperationContract]
        void UpLinkAttrValueForBo(int linkId, string attrName, object attrValue, string unitId, bool deleteAttr, string linkType, int bindingRuleId, string location);
        /// <summary>
        /// Name sets the operation name to SetIndependentAttributesList. The result is a list of
        /// output DTOs.
        /// </summary>
        [OperationContract(Name = "SetIndependentAttributesList")]
        List<Welletec.Plm.AppServer.Contracts.DTO.EditObject.SetIndependentAttributesOutputDto> SetIndependentAttributes(int versionId, string location, List<string> attributeNames);
        [OperationContract(Name = "SetIndependentLinkAttributesList")]
        List<Welletec.Plm.AppServer.Contracts.DTO.EditObject.SetIndependentLinkAttributesOutputDto> SetIndependentLinkAttributes(int linkId, string location, List<string> attributeNames);
        [OperationContract]
        void SetLinkOrder(int linkId, int linkOrder);
        /// <summary>
        /// Takes a list of UpdateBoAttributeValue items and returns a list of output DTOs. The Name
        /// suffix List keeps the operation name apart.
        /// </summary>
        [OperationContract(Name = "UpdateAttributeValuesForBoList")]
        List<Welletec.Plm.AppServer.Contracts.DTO.EditObject.UpdateAttributeValuesForBoOutputDto> UpdateAttributeValuesForBo(List<UpdateBoAttributeValue> attributeValues);
        [OperationContract(Name = "UpdateLinkAttributeValuesForBoList")]
        List<Welletec.Plm.AppServer.Contracts.DTO.EditObject.UpdateLinkAttributeValuesForBoOutputDto> UpdateLinkAttributeValuesForBo(List<UpdateBoLinkAttributeValue> attributeValues);
        /// <summary>
        /// Quantities here are typed double. AddLinkEntry returns a TableResult, while
        /// UpdateLinkEntry finds the entry by linkEntryId and returns nothing.
        /// </summary>
        [OperationContract]
        TableResult AddLinkEntry(int linkId, string cadKey, string cadPlacement, string boRepresentationKey, double minQuantity, double maxQuantity);
        [OperationContract]
        void UpdateLinkEntry(int linkEntryId, string cadKey, string cadPlacement, string boRepresentationKey, double minQuantity, double maxQuantity);
        /// <summary>
        /// The typed-model counterpart of AddLinks, which takes untyped Object[].
        /// </summary>
        [OperationContract]
        TableResult AddLinksEx(AddLinksInputModel links);
        [OperationContract]
        TableResult UpdLinksEx(UpdLinksInputModel links);
        /// <summary>
        /// Takes a typed NewObjectsModel[] instead of the Object[] of NewObject2.
        /// </summary>
        [OperationContract]
        TableResult NewObjects(NewObjectsModel[] objectModels);
        /// <summary>
        /// Строки входов связей: каждая - массив значений в порядке, который строит сервис контроллера.
        /// </summary>
        [OperationContract]
        TableResult AddLinkEntries2(object[][] linkEntries);
        [OperationContract]
        TableResult DeleteLinkEntries(int[] linkEntryIds);
        /// <summary>
        /// Uses jagged object[][] rows, like AddLinkEntries2, as do DeleteLinkEntryAttributeValues2
        /// and UpdateLinkEntries2.
        /// </summary>
        [OperationContract]
        TableResult SetLinkEntryAttributeValues2(object[][] attributeValues);
        [OperationContract]
        TableResult DeleteLinkEntryAttributeValues2(object[][] attributeValues);
        [OperationContract]
        TableResult UpdateLinkEntries2(object[][] linkEntries);
        /// <summary>
        /// Gives the target path as int[], adds a borrowedVersionId, and passes untyped
        /// sourceParams with an int mode.
        /// </summary>
        [OperationContract]
        int ChangeAbsEntriesBorrows(int rootTargetVersionId, int[] targetLinkEntriesPath, int borrowedVersionId, int parentTargetVersionId, string linkName, object[] sourceParams, int mode);
    }
}
