using System;
using System.Data;
using System.Linq;
using System.Text;
using Welletec.Plm.AppServer.Contracts;
using Welletec.Plm.AppServer.WebApi.Tools;

namespace Welletec.Plm.AppServer.MainSystem
{
   /// <summary>
   /// The contents of the binary, image and text attributes of versions and links, the versions' catalogue references and the
   /// states the versions may go to (Database/objectinfo_values.sql, versions_bo.sql). The database keeps one content of an
   /// attribute: _ORIGINAL_IMAGE is the same as _IMAGE.
   /// </summary>
   internal partial class ObjectInfoSystem
   {
      /// <summary> The attribute of the version, or of the link inIdLink when it is not 0. </summary>
      public TableResult GetAttrImageValue( string stTypeName, string stProductName, string stVersionNumber, string stAttrName, int inIdLink ) =>
         DbLoodsmanSession.PROC_GetAttrContent( db, stTypeName, stProductName, stVersionNumber, 0, stAttrName, inIdLink, MethodResult );

      public TableResult GetAttrImageValueById( int inIdVersion, string stAttrName, int inIdLink ) =>
         DbLoodsmanSession.PROC_GetAttrContent( db, null, null, null, inIdVersion, stAttrName, inIdLink, MethodResult );

      /// <summary> mode 0: the attribute of the versions ids, 1: of the links ids. </summary>
      public TableResult GetAttrImageValues( short mode, string attrName, int[] ids ) =>
         DbLoodsmanSession.PROC_GetAttrContents( db, mode, attrName, string.Join( ",", ids ?? [] ), MethodResult );

      /// <summary>
      /// The text of a text attribute of the version (or of the link inIdLink when it is not 0) in code page 1251: an RTF
      /// content as plain text, another content as it is kept, a value kept as text turned to plain text.
      /// </summary>
      public TableResult GetAttrPlainTextValue( int inIdVersion, string stAttrName, int inIdLink )
      {
         var source = DbLoodsmanSession.PROC_GetAttrContent( db, null, null, null, inIdVersion, stAttrName, inIdLink, Welletec.Plm.DbAccess.Result.Table );
         var table = new DataTable();
         table.Columns.Add( "_ID", typeof( int ) );
         table.Columns.Add( "_NAME", typeof( string ) );
         table.Columns.Add( "_ATTRTYPE", typeof( int ) );
         table.Columns.Add( "_TEXT", typeof( byte[] ) );
         foreach ( DataRow row in source.Rows )
            table.Rows.Add( row["_ID"], row["_NAME"], Convert.ToInt32( row["_ATTRTYPE"] ),
               PlainText( row["_IMAGE"] as byte[], row["_VALUE"] as string ) );
         return MethodResultSerializer.SerializeTable( table );
      }

      private static byte[] PlainText( byte[] content, string value )
      {
         var cp1251 = Encoding.GetEncoding( 1251 );
         if ( content == null )
            return cp1251.GetBytes( RtfToTextConverter.Convert( value ?? "" ) );
         var text = cp1251.GetString( content );
         return text.StartsWith( @"{\rtf" ) ? cp1251.GetBytes( RtfToTextConverter.Convert( text ) ) : content;
      }

      /// <summary> The version's catalogue reference: its type's binding rule and the object's location. </summary>
      public TableResult GetVersionBOLocation( int versionId ) => DbLoodsmanSession.PROC_GetVersionBOLocation( db, versionId, MethodResult );

      /// <summary> The states each version of a comma-separated id list may go to from its state (its type's transitions). </summary>
      public TableResult GetNextStates( string stIds ) => DbLoodsmanSession.PROC_GetNextStates( db, stIds, MethodResult );

      /// <summary> The states the version may go to from its state. </summary>
      public TableResult GetStateNextStatesEx( int objId ) => DbLoodsmanSession.PROC_GetNextStates( db, objId.ToString(), MethodResult );
   }
}
