using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using Microsoft.AspNetCore.Http;
using Microsoft.Extensions.DependencyInjection;
using Welletec.Plm.AppServer.Common;
using Welletec.Plm.AppServer.Contracts;
using Welletec.Plm.AppServer.Metadata.Cache;
using Welletec.Plm.AppServer.WebApi.DTO.ObjectInfo;
using Welletec.Plm.DbAccess;

namespace Welletec.Plm.AppServer.MainSystem
{
   /// <summary> The properties of files that GetInfoAboutFilesForObjects5 reads besides their names, sizes and dates of change. </summary>
   [Flags]
   internal enum TableLoadInfoProperty
   {
      None = 0,
      FileCreationDate = 1
   }

   /// <summary>
   /// What EditObjectSystem writes, read back (Database/objectwrite_entries.sql): the entries of links and their attribute values,
   /// the absolute entries of versions with their borrows and placements, the versions referring to catalogue objects; the
   /// catalogue's properties; and the checks and file lists EditObjectSystem asks of this system.
   /// </summary>
   internal partial class ObjectInfoSystem
   {
      private static string IdList( IEnumerable<int> ids ) => string.Join( ",", ids ?? [] );

      public TableResult GetLinksEntries( int[] linkIds ) => DbLoodsmanSession.PROC_GetLinksEntries( db, IdList( linkIds ), MethodResult );

      public TableResult GetLinkEntriesAttributes( int[] linkEntryIds ) =>
         DbLoodsmanSession.PROC_GetLinkEntriesAttributes( db, IdList( linkEntryIds ), MethodResult );

      public TableResult GetAbsEntriesBorrows( int[] absEntryIds ) => DbLoodsmanSession.PROC_GetAbsEntriesBorrows( db, IdList( absEntryIds ), MethodResult );

      /// <summary>
      /// The placement of the last entry of the path (each entry below the one before) in the first one's parent: the product of
      /// their placements, or the text of what stops it (no entries, an entry without a placement, a placement that is no matrix).
      /// </summary>
      public string GetAbsEntryPlacement( int[] linkEntryIds )
      {
         if ( linkEntryIds == null || linkEntryIds.Length == 0 )
            return "Вход связи не передан";
         var entries = DbLoodsmanSession.PROC_GetEntriesPlacements( db, IdList( linkEntryIds ), Result.List );
         var missing = entries.FirstOrDefault( e => string.IsNullOrEmpty( e._CAD_PLACEMENT ) );
         if ( missing != null )
            return "Позиция ABS для объекта не задана:" + missing._ID_LINKENTRY;
         if ( !entries.All( e => PdmMatrix4x4.Check( e._CAD_PLACEMENT ) ) )
            return "Задан неверный формат позиции ABS для объекта";
         return PdmMatrix4x4.MultiPly( entries.OrderByDescending( e => e._ORDER ).Select( e => e._CAD_PLACEMENT ) ).ToString();
      }

      /// <summary> The versions (a comma-separated id list) that refer to a catalogue object: id, product, the class of the binding. </summary>
      public TableResult GetInfoAboutVersionsBO( string ids ) => DbLoodsmanSession.PROC_GetInfoAboutVersionsBO( db, ids, MethodResult );

      /// <summary>
      /// The catalogue of the MDM session of the client's database (BoReferenceSystem's), through the request's services: the
      /// system's constructor is the one its other parts share.
      /// </summary>
      private static Polynom.PolynomApi Catalogue() =>
         ( (BoReferenceSystem)new HttpContextAccessor().HttpContext.RequestServices.GetRequiredService<IBoReferenceContract>() ).Catalogue();

      /// <summary> The classification properties of the catalogue object at the location (505 when there is none); the DTO carries no fields. </summary>
      public GetClassificationPropertiesOutputDto GetClassificationProperties_WebApi( string location )
      {
         var catalogue = Catalogue();
         catalogue.LocateObject( location );
         return catalogue.GetObject() == null ? Error.ThrowInvalidLocation( location ) : new GetClassificationPropertiesOutputDto();
      }

      /// <summary> One item for each property the catalogue defines (the DTO carries no fields). </summary>
      public IEnumerable<GetAllPolynomPropertiesOutputDto> GetAllPolynomProperties_WebApi() =>
         Catalogue().GetPropertyDefinitions().Select( _ => new GetAllPolynomPropertiesOutputDto() ).ToList();

      #region For EditObjectSystem

      /// <summary> The attribute takes its values from the catalogue for objects of the type (a dependent or independent attribute). </summary>
      internal bool IsAttributeIntegrated( string type, string attribute )
      {
         var association = TypeAssociationsLoader.Load( db ).GetTypeAssociation( type );
         return association?.IndependentAttrAssociations?.Any( a => a.Name == attribute ) == true
                || association?.TypeBindings?.Any( b => b.DependentAttrAssociations?.Any( a => a.Name == attribute ) == true ) == true;
      }

      /// <summary> The link attribute takes its values from the catalogue for links to objects of the type. </summary>
      internal bool IsLinkAttributeIntegrated( string type, string attribute )
      {
         var association = TypeAssociationsLoader.Load( db ).GetTypeAssociation( type );
         return association?.IndependentLinkAttrAssociations?.Any( a => a.Name == attribute ) == true
                || association?.TypeBindings?.Any( b => b.DependentLinkAttrAssociations?.Any( a => a.Name == attribute ) == true ) == true;
      }

      /// <summary> The files of the documents (versions) as mode 7 of GetInfoAboutVersion lists them, each with its document. </summary>
      internal static IEnumerable<DtoPROC_GetInfoAboutFilesForObjects> GetInfoAboutFilesForObjects5( IEnumerable<int> documents, DbSession db, int lockId,
         TableLoadInfoProperty properties ) =>
         documents.SelectMany( document => DbLoodsmanSession.PROC_GetVersionFiles( db, null, null, null, document, Result.Table ).Rows.Cast<DataRow>()
            .Select( r => new DtoPROC_GetInfoAboutFilesForObjects
            {
               _ID_DOCUMENT = document,
               _ID_FILE = Convert.ToInt32( r["_ID_FILE"] ),
               _NAME = Convert.ToString( r["_NAME"] ),
               _LOCALNAME = Convert.ToString( r["_LOCALNAME"] ),
               _DATEOFCREATE = properties.HasFlag( TableLoadInfoProperty.FileCreationDate ) && r["_DATEOFCREATE"] is DateTime created ? created : default,
               _SIZE = Convert.ToInt64( r["_SIZE"] ),
               _READONLY = Convert.ToInt32( r["_READONLY"] ) != 0,
               _CRC = Convert.ToInt64( r["_CRC"] ),
               _MODIFIED = r["_MODIFIED"] is DateTime modified ? modified : default,
               _MODIFIED_UTC = r["_MODIFIED_UTC"] is DateTime modifiedUtc ? modifiedUtc : default
            } ) ).ToList();

      #endregion
   }
}
