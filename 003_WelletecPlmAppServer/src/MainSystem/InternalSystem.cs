/*
 * Provides one working internal operation, which reads the current counter for a key attribute
 * mask. Every other member goes to Error.ThrowMethodNotSupported whatever its arguments, and none
 * of them reaches the database. Methods with out parameters assign that call's value to them,
 * because C# requires every out parameter to be assigned before a normal return. Callers can
 * therefore depend only on GetKeyAttrCurrentCounter. Adding support for another member means
 * replacing its body with a DbLoodsmanSession call, since nothing else in the class holds state.
 */
using System;
using Welletec.Plm.AppServer.Common;
using Welletec.Plm.AppServer.Contracts;
using Welletec.Plm.AppServer.Core;
using Welletec.Plm.AppServer.Service;

namespace Welletec.Plm.AppServer.MainSystem
{
   /// <summary>
   /// The internal operations of the clients: the current counter of a key attribute mask (InternalControllerV4). The
   /// others (properties, events, images, the log, change management, numerators, the simple archive) have no caller in
   /// the repo and answer "not supported".
   /// </summary>
   internal class InternalSystem : ServiceComponentBase, IInternalContract
   {
      public InternalSystem( DbSessionProvider dbSessionProvider )
         : base( dbSessionProvider )
      {
      }

      /// <summary>
      /// typeNames, keyAttrMask and order are passed unchanged, with no parsing or checks, and the
      /// procedure's integer is returned as is.
      /// </summary>
      public int GetKeyAttrCurrentCounter( string typeNames, string keyAttrMask, string order ) =>
         DbLoodsmanSession.PROC_GetKeyAttrCurrentCounter( db, typeNames, keyAttrMask, order );

      /// <summary>
      /// A chained assignment gives both out parameters the value of one call, which satisfies the
      /// assignment rule for out parameters in a single expression.
      /// </summary>
      public void GetPropertyList( out object stNoLocalProperties, out object stLocalProperties ) =>
         stNoLocalProperties = stLocalProperties = Error.ThrowMethodNotSupported();

      public void SetProperty( string stName, string stValue ) => Error.ThrowMethodNotSupported();

      public TableResult GetEvents( DateTime dtStartTime, DateTime dtFinishTime ) => Error.ThrowMethodNotSupported();

      /// <summary>
      /// stPNGContent gets the helper's value for the same reason, and the content and colour
      /// arguments are never read.
      /// </summary>
      public void BMPToPNG( string stBMPContent, out object stPNGContent, int inBGColor ) =>
         stPNGContent = Error.ThrowMethodNotSupported();

      public void WriteLog( int inIdVersion, int inOpCode, string stComments ) => Error.ThrowMethodNotSupported();

      /// <summary>
      /// The ii-prefixed members, which cover change management, type lists, virtual tools and
      /// numerators, all end in Error.ThrowMethodNotSupported. None of them reads its arguments.
      /// </summary>
      public void iiChangeStates( int IdChange, int idOldVersion, string oldVersionState ) => Error.ThrowMethodNotSupported();

      public void iiChangeVersions( object[] idsTypeAndState, int IdChange, int idOldVersion, int idNewVersion, string excludeLinks, bool IsReverse ) =>
         Error.ThrowMethodNotSupported();

      public TableResult iiGetLockedParents( object[] idsTypeAndState, int IdChange, int[] inIdVersions, string excludeLinks, int inMode ) =>
         Error.ThrowMethodNotSupported();

      public void iiCancelState( int IdChange, int idOldVersion, int idNewVersion ) => Error.ThrowMethodNotSupported();

      public void iiSaveTypelist( string typelist, int TypeKind ) => Error.ThrowMethodNotSupported();

      public TableResult iiGetTypelist() => Error.ThrowMethodNotSupported();

      public TableResult iiCreateVirtualTool( string folderType, string linkType, string folderName, object findPattern, string expandAction,
         string serviceLabel, int isProject, int idParent ) => Error.ThrowMethodNotSupported();

      public void iiClearTypelist() => Error.ThrowMethodNotSupported();

      public int iiCreateNumerator( string numeratorName, string numeratorPatterns, int incStep ) => Error.ThrowMethodNotSupported();

      public int iiNumeratorGetNextValue( int idNumerator ) => Error.ThrowMethodNotSupported();

      public TableResult iiGetNumeratorProps( int idNumerator ) => Error.ThrowMethodNotSupported();

      public void iiDropNumerator( int idNumerator ) => Error.ThrowMethodNotSupported();

      public void iiUpdateNumerator( int idNumerator, string numeratorName, string numeratorPatterns, int incStep ) =>
         Error.ThrowMethodNotSupported();

      /// <summary>
      /// The three archive methods answer the same way, whatever the id, pattern or objects passed.
      /// </summary>
      public TableResult ArchivePrintRequest( int id ) => Error.ThrowMethodNotSupported();

      public TableResult ArchiveFindObjects( string pattern ) => Error.ThrowMethodNotSupported();

      public TableResult ArchiveGetAttrImageValues( string objects, string pattern ) => Error.ThrowMethodNotSupported();

      public void SetParentVersion( int parentId, int childId ) => Error.ThrowMethodNotSupported();
   }
}
