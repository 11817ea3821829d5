using System;
using System.Data;
using System.Linq;
using System.Text.Json;
using Welletec.Plm.AppServer.Audit;
using Welletec.Plm.AppServer.Audit.Model;
using Welletec.Plm.AppServer.Common;
using Welletec.Plm.AppServer.Contracts;
using Welletec.Plm.DbAccess;

namespace Welletec.Plm.AppServer.MainSystem
{
   /// <summary>
   /// The other modes of GetInfoAboutVersion, the consumers' spec info, the change history of versions and the original values
   /// of their attributes (Database/objectinfotree.sql, objectinfochanges.sql).
   /// </summary>
   internal partial class ObjectInfoSystem
   {
      /// <summary>
      /// Modes of GetInfoAboutVersion beside those of ObjectInfoSystem.Contract.cs: 8, 11, 22, 25 the subjects holding rights on the
      /// version (_OWNER: its owner, _IS_GROUP: a department or role), 23 the roles among them, 9 the states it may go to, 10 the
      /// versions above it (FindPath), 12 the work project that holds it, 16 its catalogue reference, 19 its signature, 20 its
      /// change groups, variants and their links.
      /// </summary>
      private TableResult GetOtherInfoAboutVersion( string type, string product, string version, int versionId, int mode )
      {
         if ( mode is not ( 8 or 9 or 10 or 11 or 12 or 16 or 19 or 20 or 22 or 23 or 25 ) )
            return Error.ThrowNotSupportedMode( mode, nameof( GetInfoAboutVersion ) );
         var seen = SeenVersion( type, product, version, versionId );
         var id = Convert.ToInt32( seen["_ID_VERSION"] );
         return mode switch
         {
            9 => Renamed( DbLoodsmanSession.PROC_GetNextStates( db, id.ToString(), Result.Table ), ( "_STATE_NAME", "_NAME" ) ),
            10 => FindPath( null, null, null, id, null ),
            12 => DbLoodsmanSession.PROC_GetVersionLockInfo( db, id, MethodResult ),
            16 => Renamed( DbLoodsmanSession.PROC_GetVersionBOLocation( db, id, Result.Table ), ( "_OBJECT_LOCATION", "_NAME" ), ( "_BINDING_RULE_ID", "_CLASS_ID" ),
               ( "_BINDING_RULE_CONCEPT", "_CLASS" ) ),
            19 => DbLoodsmanSession.SIGN_GetSign<TableResult>( db, id, null, MethodResult ),
            20 => DbLoodsmanSession.PROC_GetVersionChangeVariants( db, id, MethodResult ),
            _ => Subjects( id, seen["_ID_OWNER"], mode == 23 )
         };
      }

      private TableResult Renamed( DataTable table, params (string From, string To)[] names )
      {
         foreach ( var (from, to) in names )
            table.Columns[from].ColumnName = to;
         return MethodResultSerializer.SerializeTable( table );
      }

      /// <summary> The subjects holding rights on the version (ObjectPrivilegesSystem's GetInfoAboutVersionsPrivileges2), or only the roles. </summary>
      private TableResult Subjects( int versionId, object ownerId, bool onlyRoles )
      {
         var table = DbLoodsmanSession.PROC_GetInfoAboutVersionsPrivileges( db, versionId.ToString(), Result.Table );
         table.Columns.Add( "_OWNER", typeof( int ) );
         table.Columns.Add( "_IS_GROUP", typeof( int ) );
         foreach ( var row in table.Rows.Cast<DataRow>().ToList() )
         {
            var type = Convert.ToInt32( row["_TYPE"] );
            if ( onlyRoles && type != 3 )
               table.Rows.Remove( row );
            else
               (row["_OWNER"], row["_IS_GROUP"]) = (type == 0 && Equals( row["_ID"], ownerId ) ? 1 : 0, type == 0 ? 0 : 1);
         }
         return MethodResultSerializer.SerializeTable( table );
      }

      public TableResult GetSpecInfoForVersions( string consumer, int[] ids ) =>
         DbLoodsmanSession.PROC_GetSpecInfo( db, consumer, 0, string.Join( ",", ids ?? [] ), MethodResult );

      public TableResult GetSpecInfoForLinks( string consumer, int[] ids ) =>
         DbLoodsmanSession.PROC_GetSpecInfo( db, consumer, 1, string.Join( ",", ids ?? [] ), MethodResult );

      /// <summary> ids: the objects' main (first) versions. </summary>
      public TableResult GetSpecInfoForMainByIds( string consumer, int[] ids ) =>
         DbLoodsmanSession.PROC_GetSpecInfo( db, consumer, 2, string.Join( ",", ids ?? [] ), MethodResult );

      /// <summary> mains: each a pair (object array) of a type id and a key attribute. </summary>
      public TableResult GetSpecInfoForMainByTypeIdAndKeyAttr( string consumer, object[] mains ) =>
         DbLoodsmanSession.PROC_GetSpecInfoByKey( db, consumer,
            JsonSerializer.Serialize( ( mains ?? [] ).Cast<object[]>().Select( m => new { t = Convert.ToInt32( m[0] ), k = Convert.ToString( m[1] ) } ) ), MethodResult );

      /// <summary>
      /// The changes of the version: stCategories, operation codes separated by commas (none: all; 1 made, 2 an attribute, 3 the
      /// state, 4 renamed, 5 a link added, 6 deleted, 7 its quantities, 8 its attribute); no date: no bound; inUser 0: anyone.
      /// </summary>
      public TableResult GetObjectChangeHistory( int id, string stCategories, DateTime dateFrom, DateTime dateTo, int inUser )
      {
         var history = DbLoodsmanSession.PROC_GetObjectChangeHistory( db, id, stCategories, dateFrom == default ? null : dateFrom, dateTo == default ? null : dateTo,
            inUser, MethodResult );
         if ( Auditor.IsObjectAccessAuditEnabled )
            Auditor.ObjectHistoryAccess( new ObjectHistoryAccessPacket( db.DatabaseName, db.UserCredential.Username )
            {
               Version = Auditor.ResolveVersion( db, id ), Successful = true
            } );
         return history;
      }

      /// <summary>
      /// mode: 0 all attributes, 1 without the system ones, 2 only those; _ORIGINAL_VALUE: the value before its first change (the
      /// first value given when it had none).
      /// </summary>
      public TableResult GetOriginalAttributes( string objectIds, string attrIds, int mode ) =>
         DbLoodsmanSession.PROC_GetOriginalAttributes( db, objectIds, attrIds, mode, false, MethodResult );

      public TableResult GetOriginalLinkAttributes( string linkIds, string attrIds, int mode ) =>
         DbLoodsmanSession.PROC_GetOriginalAttributes( db, linkIds, attrIds, mode, true, MethodResult );
   }
}
