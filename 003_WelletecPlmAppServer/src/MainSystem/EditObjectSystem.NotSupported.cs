using System;
using System.Collections.Generic;
using Welletec.Plm.AppServer.Common;
using Welletec.Plm.AppServer.Contracts;
using Welletec.Plm.AppServer.Contracts.DTO.EditObject;
using Welletec.Plm.AppServer.Contracts.Models;

namespace Welletec.Plm.AppServer.MainSystem
{
   /// <summary>
   /// The members that answer "not supported" (error 9000): the MDM (business-object) attributes and objects and the link
   /// entries and their borrows (their parts, EditObjectSystem.cs, .2.cs and MainSystem.EditObjectSystem.EditObject.cs, need
   /// the MDM object API and the link-entry tables, which are not in the repo); link order, display values of binary values
   /// and the project mark (the database keeps none); ChangeType (its report's rules are not in the code); the file-copy
   /// previews, rollback and batch copies (file operations the files of the database do not take); and the members whose
   /// rows' shape nothing in the repo shows (NewVersion, NewVersionEx, CreateCopy with a file list, CreateCopy2, UpdLinks,
   /// DelAttrValues, DelLinkAttrValues, SetParentVersionDirectly).
   /// </summary>
   internal partial class EditObjectSystem
   {
      public object NewVersion( string stTypeName, string stProductName, string stOldNumber, string stStateName, object[] vaFileList, int inGroup ) =>
         Error.ThrowMethodNotSupported();

      public object NewVersionEx( string stTypeName, string stProductName, string stOldNumber, string stStateName, object[] vaFileList, int inGroup, int inParams ) =>
         Error.ThrowMethodNotSupported();

      public object CreateCopy( int inIdVersion, string stProductName, string stStateName, object[] vaFileList, int inParams ) =>
         Error.ThrowMethodNotSupported();

      public TableResult CreateCopy2( object[] objects ) => Error.ThrowMethodNotSupported();

      public TableResult UpdLinks( object[] links ) => Error.ThrowMethodNotSupported();

      public TableResult DelAttrValues( object[] attrs ) => Error.ThrowMethodNotSupported();

      public TableResult DelLinkAttrValues( object[] attrs ) => Error.ThrowMethodNotSupported();

      public void SetParentVersionDirectly( int parentId, int childId ) => Error.ThrowMethodNotSupported();

      public void IsProject( string stTypeName, string stProductName, bool boIsProject ) => Error.ThrowMethodNotSupported();

      public void SetLinkOrder( int linkId, int linkOrder ) => Error.ThrowMethodNotSupported();

      public void SetAttrDisplayValue( int Id, string attrName, string attrDisplayName ) => Error.ThrowMethodNotSupported();

      public void SetLinkAttrDisplayValue( int linkId, string attrName, string attrDisplayName ) => Error.ThrowMethodNotSupported();

      public TableResult ChangeType( string stTypeName, string stProductName, string stNewTypeName, bool boOnlyReport, int inParams ) =>
         Error.ThrowMethodNotSupported();

      public TableResult ChangeType( string type, string product, string newType, bool reportOnly, ChangeTypeOptions options, out List<PdmProjectFile> filesToDelete )
      {
         filesToDelete = null;
         return Error.ThrowMethodNotSupported();
      }

      public void PreviewCreateVersion( int sourceVersion, int rank, string initialState, NewVersionOptions options, List<FileCopyInfo> baseVersionFiles,
         out List<Tuple<IPdmFile, FilePath, List<Tuple<PdmProjectFile, PdmProjectFile>>>> copyParameters )
      {
         copyParameters = null;
         Error.ThrowMethodNotSupported();
      }

      public void PreviewCreateCopy( int baseVersionId, string newName, string newState, CreateCopyOptions options, List<FileCopyInfo> files,
         out List<Tuple<IPdmFile, FilePath, List<Tuple<PdmProjectFile, PdmProjectFile>>>> fileProperties )
      {
         fileProperties = null;
         Error.ThrowMethodNotSupported();
      }

      public void PreviewCreateCopy( List<CopyInfo> objects, out List<Tuple<IPdmFile, FilePath, List<Tuple<PdmProjectFile, PdmProjectFile>>>> copyParameters )
      {
         copyParameters = null;
         Error.ThrowMethodNotSupported();
      }

      public void RollbackVersionCreation( List<NewObjectProperties> objects, List<PdmProjectFile> affectedFiles, string reason,
         out List<Tuple<PdmProjectFile, PdmProjectFile>> revertedFiles )
      {
         revertedFiles = null;
         Error.ThrowMethodNotSupported();
      }

      public TableResult CreateCopies( List<CopyInfo> objectsToCopy, out Dictionary<int, NewObjectProperties> newObjects,
         out List<Tuple<IPdmFile, PdmProjectFile, List<Tuple<PdmProjectFile, PdmProjectFile>>>> copyParameters )
      {
         newObjects = null;
         copyParameters = null;
         return Error.ThrowMethodNotSupported();
      }

      #region MDM objects and link entries

      public TableResult CreateAbsEntryBorrow( int sourceVersionId, int[] sourceLinkEntryIds, int targetVersionId, int[] targetLinkEntryIds ) =>
         Error.ThrowMethodNotSupported();

      public int CreateAbsEntriesBorrows( int rootSourceVersionId, string sourceLinkEntriesPaths, int rootTargetVersionId, string targetLinkEntriesPath,
         string linkName, int mode, int versionId, int parentTargetVersionId ) => Error.ThrowMethodNotSupported();

      public int ChangeAbsEntriesBorrows( int rootTargetVersionId, int[] targetLinkEntriesPath, int borrowedVersionId, int parentTargetVersionId,
         string linkName, object[] sourceParams, int mode ) => Error.ThrowMethodNotSupported();

      public void DeleteAbsEntry( int absEntryId ) => Error.ThrowMethodNotSupported();

      public int NewBoObject( string newBoObject ) => Error.ThrowMethodNotSupported();

      public int CreateBoObject( string type, string location, string manyToOneProduct, bool withLinks ) => Error.ThrowMethodNotSupported();

      public void UpdateBoObject( string updatedBoObject, int versionId ) => Error.ThrowMethodNotSupported();

      public void UpAttrValueForBoById( int versionId, string attrName, object attrValue, string unitId, bool delete, int bindingRuleId, string location ) =>
         Error.ThrowMethodNotSupported();

      public void UpLinkAttrValueForBo( int linkId, string attrName, object attrValue, string unitId, bool deleteAttr, string linkType, int bindingRuleId, string location ) =>
         Error.ThrowMethodNotSupported();

      public List<SetIndependentAttributesOutputDto> SetIndependentAttributes( int versionId, string location, List<string> attributeNames ) =>
         Error.ThrowMethodNotSupported();

      public List<SetIndependentLinkAttributesOutputDto> SetIndependentLinkAttributes( int linkId, string location, List<string> attributeNames ) =>
         Error.ThrowMethodNotSupported();

      public List<UpdateAttributeValuesForBoOutputDto> UpdateAttributeValuesForBo( List<UpdateBoAttributeValue> attributeValues ) =>
         Error.ThrowMethodNotSupported();

      public List<UpdateLinkAttributeValuesForBoOutputDto> UpdateLinkAttributeValuesForBo( List<UpdateBoLinkAttributeValue> attributeValues ) =>
         Error.ThrowMethodNotSupported();

      public TableResult AddLinkEntry( int linkId, string cadKey, string cadPlacement, string boRepresentationKey, double minQuantity, double maxQuantity ) =>
         Error.ThrowMethodNotSupported();

      public void UpdateLinkEntry( int linkEntryId, string cadKey, string cadPlacement, string boRepresentationKey, double minQuantity, double maxQuantity ) =>
         Error.ThrowMethodNotSupported();

      public TableResult AddLinkEntries2( object[][] linkEntries ) => Error.ThrowMethodNotSupported();

      public TableResult DeleteLinkEntries( int[] linkEntryIds ) => Error.ThrowMethodNotSupported();

      public TableResult SetLinkEntryAttributeValues2( object[][] attributeValues ) => Error.ThrowMethodNotSupported();

      public TableResult DeleteLinkEntryAttributeValues2( object[][] attributeValues ) => Error.ThrowMethodNotSupported();

      public TableResult UpdateLinkEntries2( object[][] linkEntries ) => Error.ThrowMethodNotSupported();

      #endregion
   }
}
