/*
 * Members of the object-editing contract whose bodies consist of one call to
 * Error.ThrowMethodNotSupported with no arguments. The expression-bodied members hand the helper's
 * result back as their return value, so one helper serves the object, TableResult and void members
 * alike. The preview, rollback and batch-copy members return data through out parameters, so each
 * sets them to null before the call, because C# requires every out parameter to be definitely
 * assigned before a method can return normally.
 */
using System;
using System.Collections.Generic;
using Welletec.Plm.AppServer.Common;
using Welletec.Plm.AppServer.Contracts;
using Welletec.Plm.AppServer.Contracts.DTO.EditObject;
using Welletec.Plm.AppServer.Contracts.Models;

namespace Welletec.Plm.AppServer.MainSystem
{
   /// <summary>
   /// The members that answer "not supported" (error 9000): the file-copy previews, rollback and batch copies (file
   /// operations the files of the database do not take), and the members whose rows' shape nothing in the repo shows
   /// (NewVersion, NewVersionEx, CreateCopy2, UpdLinks, DelAttrValues, DelLinkAttrValues, SetParentVersionDirectly).
   /// </summary>
   internal partial class EditObjectSystem
   {
      public object NewVersion( string stTypeName, string stProductName, string stOldNumber, string stStateName, object[] vaFileList, int inGroup ) =>
         Error.ThrowMethodNotSupported();

      /// <summary>
      /// Takes the same parameters as NewVersion with inParams added, and the body is the same
      /// helper call.
      /// </summary>
      public object NewVersionEx( string stTypeName, string stProductName, string stOldNumber, string stStateName, object[] vaFileList, int inGroup, int inParams ) =>
         Error.ThrowMethodNotSupported();

      public TableResult CreateCopy2( object[] objects ) => Error.ThrowMethodNotSupported();

      public TableResult UpdLinks( object[] links ) => Error.ThrowMethodNotSupported();

      public TableResult DelAttrValues( object[] attrs ) => Error.ThrowMethodNotSupported();

      public TableResult DelLinkAttrValues( object[] attrs ) => Error.ThrowMethodNotSupported();

      /// <summary>
      /// A void member: the helper is called as an expression statement and its result is dropped.
      /// </summary>
      public void SetParentVersionDirectly( int parentId, int childId ) => Error.ThrowMethodNotSupported();

      public void PreviewCreateVersion( int sourceVersion, int rank, string initialState, NewVersionOptions options, List<FileCopyInfo> baseVersionFiles,
         out List<Tuple<IPdmFile, FilePath, List<Tuple<PdmProjectFile, PdmProjectFile>>>> copyParameters )
      {
         // Without this assignment the method would not compile, whatever the helper does.
         copyParameters = null;
         Error.ThrowMethodNotSupported();
      }

      public void PreviewCreateCopy( int baseVersionId, string newName, string newState, CreateCopyOptions options, List<FileCopyInfo> files,
         out List<Tuple<IPdmFile, FilePath, List<Tuple<PdmProjectFile, PdmProjectFile>>>> fileProperties )
      {
         fileProperties = null;
         Error.ThrowMethodNotSupported();
      }

      /// <summary>
      /// This overload takes a list of CopyInfo in place of one base version with its new name and
      /// state.
      /// </summary>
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

      /// <summary>
      /// There are two out parameters here, so both are set to null before the helper's result is
      /// returned as the TableResult.
      /// </summary>
      public TableResult CreateCopies( List<CopyInfo> objectsToCopy, out Dictionary<int, NewObjectProperties> newObjects,
         out List<Tuple<IPdmFile, PdmProjectFile, List<Tuple<PdmProjectFile, PdmProjectFile>>>> copyParameters )
      {
         newObjects = null;
         copyParameters = null;
         return Error.ThrowMethodNotSupported();
      }
   }
}
