using System;
using System.Collections;
using System.Data;
using System.Linq;
using Welletec.Plm.AppServer.Audit;
using Welletec.Plm.AppServer.Audit.Model;
using Welletec.Plm.AppServer.Audit.Model.Common;
using Welletec.Plm.AppServer.Common;
using Welletec.Plm.AppServer.Contracts;
using Welletec.Plm.AppServer.Core;
using Welletec.Plm.AppServer.Metadata;
using Welletec.Plm.AppServer.Service;
using Welletec.Plm.DbAccess;

namespace Welletec.Plm.AppServer.MainSystem
{
   /// <summary>
   /// Права пользователей (тип субъекта 0), подразделений (2) и ролей (3) на версии объектов: 1 — чтение, 2 — чтение и
   /// запись, 3 — полный доступ; и права, которые пользователю дали этапы бизнес-процессов.
   /// </summary>
   internal class ObjectPrivilegesSystem : ServiceComponentBase, IObjectPrivilegesContract
   {
      public ObjectPrivilegesSystem( DbSessionProvider dbSessionProvider )
         : base( dbSessionProvider )
      {
      }

      /// <summary> Версия — по идентификатору, а при 0 — по типу, ключу и номеру версии; boDel снимает право субъекта. </summary>
      public void UpGrantOnVersion2( string stType, string stProduct, string stVersion, int inVersionId, int inIdSubject, int inSubjectType, int inPriveleges, bool boDel )
      {
         var id = DbLoodsmanSession.PROC_FindVersion( db, inVersionId, stType, stProduct, stVersion );
         if ( id == 0 )
            Error.ThrowObjNotExists();
         var audit = Auditor.IsTagEnabled( Auditor.RightsTag );
         var before = audit ? Right( id, inIdSubject, inSubjectType ) : null;
         switch ( inSubjectType, boDel )
         {
            case (0, false): DbLoodsmanSession.PROC_GrantRightsForObject( db, id, inIdSubject, inPriveleges ); break;
            case (0, true): DbLoodsmanSession.PROC_RevokeRightsForObject( db, id, inIdSubject ); break;
            case (2, false): DbLoodsmanSession.PROC_GrantDepRightsForObject( db, id, inIdSubject, inPriveleges ); break;
            case (2, true): DbLoodsmanSession.PROC_RevokeDepRightsForObject( db, id, inIdSubject ); break;
            case (3, false): DbLoodsmanSession.PROC_GrantRoleRightsForObject( db, id, inIdSubject, inPriveleges ); break;
            case (3, true): DbLoodsmanSession.PROC_RevokeRoleRightsForObject( db, id, inIdSubject ); break;
            default: Error.ThrowNotSupportedMode( inSubjectType ); break;
         }
         if ( audit )
            Auditor.ChangeRights( new VersionPrivilegesPacket( db.DatabaseName, db.UserCredential.Username )
            {
               Access = boDel ? AddRemoveModifyAccessType.Remove : before == null ? AddRemoveModifyAccessType.Add : AddRemoveModifyAccessType.Modify,
               Version = Auditor.ResolveVersion( db, id ),
               Subject = Convert.ToString( ( before ?? Right( id, inIdSubject, inSubjectType ) )?[ "_NAME" ] ),
               SubjectType = (SubjectType)inSubjectType,
               Level = boDel ? 0 : inPriveleges
            } );
      }

      /// <summary> Право субъекта на версию (_NAME — имя субъекта); null, если его нет. </summary>
      private DataRow Right( int versionId, int subject, int subjectType ) =>
         DbLoodsmanSession.PROC_GetInfoAboutVersionsPrivileges( db, versionId.ToString(), Result.Table ).Rows.Cast<DataRow>()
            .FirstOrDefault( r => Convert.ToInt32( r[ "_ID" ] ) == subject && Convert.ToInt32( r[ "_TYPE" ] ) == subjectType );

      /// <summary> Элемент — версия, субъект, тип субъекта и уровень доступа; по строке на элемент с его ошибкой. </summary>
      public TableResult GrantRightsForObjects2( object[] AccessRecs ) =>
         DbLoodsmanSession.PROC_SetRightsForObjects<TableResult>( db, Records( AccessRecs, 4 ), 4, MethodResult );

      /// <summary> Элемент — версия, субъект и тип субъекта. </summary>
      public TableResult RevokeRightsForObjects2( object[] AccessRecs ) =>
         DbLoodsmanSession.PROC_SetRightsForObjects<TableResult>( db, Records( AccessRecs, 3 ), 3, MethodResult );

      /// <summary> stIds — идентификаторы версий через запятую; по строке на субъект с правом. </summary>
      public TableResult GetInfoAboutVersionsPrivileges2( string stIds ) =>
         DbLoodsmanSession.PROC_GetInfoAboutVersionsPrivileges<TableResult>( db, stIds, MethodResult );

      public TableResult GetVersionPrivilegesByStages( int versionId, int userId ) =>
         DbLoodsmanSession.PROC_GetVersionPrivilegesByStages<TableResult>( db, versionId, userId, MethodResult );

      public void DeletePrivilegesByStages( int Id ) => DbLoodsmanSession.PROC_DeletePrivilegesByStages( db, Id );

      // Ничто в коде их не вызывает, а их строки, режимы и вид элементов в нём не показаны.
      public void UpGrantOnVersion( string stTypeName, string stProductName, string stVersionNumber, string stOrgUnitName, int inPriveleges, DateTime daFinishTime, bool boDel ) =>
         Error.ThrowMethodNotSupported( "UpGrantOnVersion" );

      public TableResult GetPrivilegesForObjects( string stIds, int mode ) => Error.ThrowMethodNotSupported( "GetPrivilegesForObjects" );

      public TableResult GrantRightsForObjects( object[] objects ) => Error.ThrowMethodNotSupported( "GrantRightsForObjects" );

      public TableResult GrantRightsForObjectsR( object[] objects ) => Error.ThrowMethodNotSupported( "GrantRightsForObjectsR" );

      public TableResult RevokeRightsForObjects( object[] objects ) => Error.ThrowMethodNotSupported( "RevokeRightsForObjects" );

      public TableResult GetInfoAboutVersionsPrivileges( string stIds ) => Error.ThrowMethodNotSupported( "GetInfoAboutVersionsPrivileges" );

      public TableResult GetInfoAboutVersionsPrivileges3( string versionIds ) => Error.ThrowMethodNotSupported( "GetInfoAboutVersionsPrivileges3" );

      /// <summary> Первые width чисел каждого элемента, по четыре байта (старший первым). </summary>
      private static byte[] Records( object[] records, int width ) =>
         ConvertEx.ToBigEndian( ( records ?? [] ).SelectMany( r => ( (IEnumerable)r ).Cast<object>().Take( width ).Select( Convert.ToInt32 ) ).ToArray() );
   }
}
