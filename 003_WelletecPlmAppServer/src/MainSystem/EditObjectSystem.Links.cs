using System;
using System.Data;
using System.Globalization;
using System.Linq;
using Welletec.Plm.AppServer.Common;
using Welletec.Plm.AppServer.Contracts;
using Welletec.Plm.AppServer.Contracts.Models;
using Welletec.Plm.AppServer.Core;
using Welletec.Plm.DbAccess;

namespace Welletec.Plm.AppServer.MainSystem
{
   /// <summary>
   /// Links between versions (allowed by the link rules of their types) with their quantities, and the attribute values of
   /// versions and links.
   /// </summary>
   internal partial class EditObjectSystem
   {
      #region Links

      private static double? Quantity( object value ) =>
         value is null or DBNull || value is string { Length: 0 } ? null : Convert.ToDouble( value, CultureInfo.InvariantCulture );

      private int AddLink( int parent, int child, string linkType, object min, object max, string unit ) =>
         IdOf( DbLoodsmanSession.PROC_AddLinks( db, Json( new[] { new { parent, child, type = linkType, min = Quantity( min ), max = Quantity( max ), unit } } ),
            LockId, Result.Table, Audited ), "_ID_LINK" );

      /// <summary> Each version by its id, or when it is 0 by type, product and version. </summary>
      public int NewLink( int inParentObjId, string stParentType, string stParentProduct, string stParentVersion, int inChildObjId, string stChildType,
         string stChildProduct, string stChildVersion, object inMinQuantity, object inMaxQuantity, string stIdUnit, string stLinkType ) =>
         AddLink( inParentObjId != 0 ? inParentObjId : VersionIdOf( stParentType, stParentProduct, stParentVersion ),
            inChildObjId != 0 ? inChildObjId : VersionIdOf( stChildType, stChildProduct, stChildVersion ),
            stLinkType, inMinQuantity, inMaxQuantity, stIdUnit );

      /// <summary> Rows: parent id, child id, link type, minimum, maximum, unit. </summary>
      public TableResult AddLinks( object[] links ) =>
         DbLoodsmanSession.PROC_AddLinks( db, Json( ( links ?? [] ).Select( row => new
         {
            parent = Convert.ToInt32( Field( row, 0 ) ), child = Convert.ToInt32( Field( row, 1 ) ), type = Text( Field( row, 2 ) ),
            min = Quantity( Field( row, 3 ) ), max = Quantity( Field( row, 4 ) ), unit = Text( Field( row, 5 ) )
         } ) ), LockId, MethodResult, Audited );

      public TableResult AddLinksEx( AddLinksInputModel links ) =>
         DbLoodsmanSession.PROC_AddLinks( db, Json( ( links?.Links ?? [] ).Select( l => new
         {
            parent = l.ParentVersionId, child = l.ChildVersionId, type = l.LinkTypeName, min = l.MinQuantity, max = l.MaxQuantity, unit = l.UnitGuid
         } ) ), LockId, MethodResult, Audited );

      public TableResult UpdLinksEx( UpdLinksInputModel links ) =>
         DbLoodsmanSession.PROC_UpdLinks( db, Json( ( links?.UpdLinksModel ?? [] ).Select( l => new
         {
            link = l.LinkId, min = l.MinQuantity, max = l.MaxQuantity, unit = l.UnitGuid
         } ) ), false, LockId, MethodResult, Audited );

      public TableResult DelLinks( int[] links ) =>
         DbLoodsmanSession.PROC_UpdLinks( db, Json( ( links ?? [] ).Select( link => new { link } ) ), true, LockId, MethodResult, Audited );

      /// <summary> The link of the type between the named versions, 0 when there is none. </summary>
      private int LinkBetween( string parentType, string parentProduct, string parentVersion, string childType, string childProduct, string childVersion, string linkType )
      {
         var parent = VersionIdOf( parentType, parentProduct, parentVersion );
         var links = DbLoodsmanSession.PROC_GetLinksBetween( db, parent, VersionIdOf( childType, childProduct, childVersion ), Result.Table );
         return links.Rows.Cast<DataRow>().Where( r => Convert.ToInt32( r["_FLAG"] ) == 0 && Convert.ToString( r["_LINKTYPE"] ) == linkType )
            .Select( r => Convert.ToInt32( r["_ID_LINK"] ) ).FirstOrDefault();
      }

      /// <summary>
      /// The link inIdNAU (or, when it is 0, the link of the type between the named versions) gets the quantities, or is
      /// deleted with boDel; without one, a new link is made. The link's id.
      /// </summary>
      public object UpLink( string stParentType, string stParentProduct, string stParentNumber, string stChildType, string stChildProduct,
         string stChildNumber, int inIdNAU, object inMinQuantity, object inMaxQuantity, string stIdUnit, bool boDel, string stLink )
      {
         var link = inIdNAU != 0 ? inIdNAU : LinkBetween( stParentType, stParentProduct, stParentNumber, stChildType, stChildProduct, stChildNumber, stLink );
         if ( link == 0 )
            return boDel ? Error.ThrowLinkNotExists()
               : AddLink( VersionIdOf( stParentType, stParentProduct, stParentNumber ), VersionIdOf( stChildType, stChildProduct, stChildNumber ),
                  stLink, inMinQuantity, inMaxQuantity, stIdUnit );
         Check( DbLoodsmanSession.PROC_UpdLinks( db, Json( new[] { new { link, min = Quantity( inMinQuantity ), max = Quantity( inMaxQuantity ), unit = stIdUnit } } ),
            boDel, LockId, Result.Table, Audited ) );
         return link;
      }

      #endregion

      #region Attribute values

      /// <summary> A row of values: a byte array goes as the content, any other value as its invariant text. </summary>
      private static object ValueRow( int id, string name, object value, string unit ) =>
         new { id, name, value = value is byte[] ? null : Text( value ), content = value is byte[] bytes ? Convert.ToBase64String( bytes ) : null, unit };

      private void SetValue( int kind, int id, string name, object value, string unit, bool delete ) =>
         Check( DbLoodsmanSession.PROC_SetAttrValues( db, Json( new[] { ValueRow( id, name, value, unit ) } ), kind, delete, LockId, Result.Table, Audited ) );

      public void UpAttrValueById( int inIdVersion, string stAttrName, object vaAttrValue, string stIdUnit, bool boDel ) =>
         SetValue( 0, inIdVersion, stAttrName, vaAttrValue, stIdUnit, boDel );

      public void UpAttrValue( string stTypeName, string stProductName, string stVersionNumber, string stAttrName, object vaAttrValue, string stIdUnit, bool boDel ) =>
         SetValue( 0, VersionIdOf( stTypeName, stProductName, stVersionNumber ), stAttrName, vaAttrValue, stIdUnit, boDel );

      /// <summary> The link inIdNAU, or when it is 0 the link of the type between the named versions. </summary>
      public void UpLinkAttrValue( string stParentType, string stParentProduct, string stParentVersion, string stChildType, string stChildProduct,
         string stChildVersion, int inIdNAU, string stAttrName, object vaAttrValue, string stIdUnit, bool boDel, string stLink ) =>
         SetValue( 1, inIdNAU != 0 ? inIdNAU : LinkBetween( stParentType, stParentProduct, stParentVersion, stChildType, stChildProduct, stChildVersion, stLink ),
            stAttrName, vaAttrValue, stIdUnit, boDel );

      /// <summary> Rows: version id, attribute name, value, unit. </summary>
      public TableResult AddAttrValues( object[] attrs ) => SetValues( 0, attrs );

      /// <summary> Rows: link id, attribute name, value, unit. </summary>
      public TableResult AddLinkAttrValues( object[] attrs ) => SetValues( 1, attrs );

      private TableResult SetValues( int kind, object[] rows ) =>
         DbLoodsmanSession.PROC_SetAttrValues( db, Json( ( rows ?? [] ).Select( row =>
            ValueRow( Convert.ToInt32( Field( row, 0 ) ), Text( Field( row, 1 ) ), Field( row, 2 ), Text( Field( row, 3 ) ) ) ) ), kind, false, LockId, MethodResult, Audited );

      #endregion
   }
}
