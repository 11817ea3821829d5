using System.Collections.Generic;
using Welletec.Plm.AppServer.Common;
using Welletec.Plm.AppServer.Contracts;

namespace Welletec.Plm.AppServer.MainSystem
{
   /// <summary>
   /// The members of IObjectInfoContract whose data the database does not keep (BO objects, ABS entries, change history,
   /// specifications) or that only the pass-through SOAP and REST controllers name: error 9000.
   /// </summary>
   internal partial class ObjectInfoSystem
   {
      public void LoadIds( string stIds, int inMode ) => Error.ThrowMethodNotSupported();

      public TableResult GetProjectList(  ) => Error.ThrowMethodNotSupported();

      public TableResult FindPath( string stTypeName, string stProductName, string stVersionNumber, int inIdVersion, string stContext ) => Error.ThrowMethodNotSupported();

      public TableResult GetAttributesValues( string stAttributes, int inMode, int inParams ) => Error.ThrowMethodNotSupported();

      public TableResult GetExistsAttributes( int inMode ) => Error.ThrowMethodNotSupported();

      public TableResult GetPropObjects3( string stIds, string stAttrIds ) => Error.ThrowMethodNotSupported();

      public TableResult GetExistsAttributes2( int mode, int attrMode ) => Error.ThrowMethodNotSupported();

      public TableResult? GetVersionParents( int versionId ) => Error.ThrowMethodNotSupported();

      public TableResult? GetChildObjectsForAccessTransition( int versionId ) => Error.ThrowMethodNotSupported();

      public TableResult GetLinkedObjectsAndFiles( string stTypeName, string stProductName, string stVersionNumber, string stLinkType, bool boFullLink, bool boViewOnlyDocuments ) => Error.ThrowMethodNotSupported();

      public TableResult GetLinkedObjects( string stTypeName, string stProductName, string stVersionNumber, string stLink, bool boInverse, bool boFullNAU, bool boGroupByProduct, bool boForTree ) => Error.ThrowMethodNotSupported();

      public TableResult GetLinkedObjectsEx( string stTypeName, string stProductName, string stVersionNumber, int inIdVersion, string stLinkType, bool boInverse, bool boFullLink, bool boGroupByProduct ) => Error.ThrowMethodNotSupported();

      public TableResult GetAllLinkedObjects( string stIds, int inParams ) => Error.ThrowMethodNotSupported();

      public TableResult GetLinkedObjectsAttrsForObjects( string stIds, string stLinksTypesIds, string stAttrsIds, bool boInverse ) => Error.ThrowMethodNotSupported();

      public TableResult GetLinkedObjectsForObjectsFast( int[] ids ) => Error.ThrowMethodNotSupported();

      public TableResult GetLObjs( int inIdVersion, bool boInverse ) => Error.ThrowMethodNotSupported();

      public TableResult GetPropObjects4( string objectIds ) => Error.ThrowMethodNotSupported();

      public TableResult GetOriginalAttributes( string objectIds, string attrIds, int mode ) => Error.ThrowMethodNotSupported();

      public TableResult GetOriginalLinkAttributes( string linkIds, string attrIds, int mode ) => Error.ThrowMethodNotSupported();

      public TableResult GetObjectChangeHistory( int id, string stCategories, System.DateTime dateFrom, System.DateTime dateTo, int inUser ) => Error.ThrowMethodNotSupported();

      public TableResult GetFilesByNames( string[] arrNameFiles ) => Error.ThrowMethodNotSupported();

      public TableResult GetSpecInfoForVersions( string consumer, int[] ids ) => Error.ThrowMethodNotSupported();

      public TableResult GetSpecInfoForLinks( string consumer, int[] ids ) => Error.ThrowMethodNotSupported();

      public TableResult GetSpecInfoForMainByIds( string consumer, int[] ids ) => Error.ThrowMethodNotSupported();

      public TableResult GetSpecInfoForMainByTypeIdAndKeyAttr( string consumer, object[] mains ) => Error.ThrowMethodNotSupported();
   }
}
