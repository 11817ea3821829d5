using System.Xml.Serialization;
using Welletec.Plm.AppServer.Common;
using Welletec.Plm.AppServer.Contracts;
using Welletec.Plm.AppServer.Core;
using Welletec.Plm.AppServer.MainSystem.XmlSearchModel;
using Welletec.Plm.AppServer.Service;

namespace Welletec.Plm.AppServer.MainSystem
{
   /// <summary>
   /// Поиск объектов: версии, которые видит пользователь сессии (с его уровнем доступа), по шаблонам типа, продукта,
   /// версии и состояния (FindObjects), по тексту в продукте и значениях атрибутов (FindObjectsSimple) и по XML-схеме
   /// поиска (FindObjectsInContext2: шаги фильтра и связей, вложенные шаги продолжают от найденного шагом).
   /// </summary>
   internal class ObjectSearchSystem : ServiceComponentBase, IObjectSearchContract
   {
      private static readonly XmlSerializer SchemeSerializer = new( typeof( XmlFind ) );

      public ObjectSearchSystem( DbSessionProvider dbSessionProvider )
         : base( dbSessionProvider )
      {
      }

      /// <summary>
      /// Patterns: '*' any text, '?' one character, empty any value. The forms of the attribute condition, the projects
      /// and the link are not shown by the code: a search that gives one of them is not supported.
      /// </summary>
      public TableResult FindObjects( string stTypeName, string stProductName, string stVersionNumber, string stStateName, string stAttrCondition,
         string stProjects, string stLink )
      {
         if( !string.IsNullOrEmpty( stAttrCondition ) || !string.IsNullOrEmpty( stProjects ) || !string.IsNullOrEmpty( stLink ) )
            return Error.ThrowMethodNotSupported();
         return DbLoodsmanSession.SEARCH_FindObjects( db, stTypeName, stProductName, stVersionNumber, stStateName, MethodResult );
      }

      public TableResult FindObjectsInContext( string stContext, string stSchemeSearch, int inParams ) => Error.ThrowMethodNotSupported();

      /// <summary>
      /// The scheme's steps run in order, each on what the one before found (the first on every version); a filter step
      /// keeps the versions that match all its conditions (findLastVersion: the last version of each object), a links
      /// step takes the versions linked below (up: above) them. Result steps, the file conditions and the MDM groups and
      /// properties are not supported; the context and inParams are not applied (their form is not shown by the code).
      /// </summary>
      public TableResult FindObjectsInContext2( string stContext, string stSchemeSearch, int inParams )
      {
         var scheme = (XmlFind)SchemeSerializer.Deserialize( new StringReader( stSchemeSearch ?? "" ) );
         return DbLoodsmanSession.SEARCH_GetFoundVersions( db, Ids( Run( scheme.Steps, null, scheme.FindLastVersion ) ), MethodResult );
      }

      public TableResult FindObjectsFast( string parameters ) => Error.ThrowMethodNotSupported();

      public object FindFiles( int inIdVersion, string stTypeList, int inParams ) => Error.ThrowMethodNotSupported();

      /// <summary>
      /// options: the variant (0 contains, 2 starts with, 4 equals, 6 mask; letter case aside), plus 1 to search by the key
      /// attribute, which is taken but not applied (the database keeps no key attribute apart from the product). The text is
      /// looked for in the product and in the values of the named attributes; context: version ids, types: type names.
      /// </summary>
      public TableResult FindObjectsSimple( string searchText, int options, string[] attributes, int[] context, string[] types ) =>
         DbLoodsmanSession.SEARCH_FindObjectsSimple( db, searchText, options & ~1, Names( attributes ),
            context == null || context.Length == 0 ? null : ConvertEx.ToBigEndian( context ), Names( types ), MethodResult );

      private int[] Run( List<FindStep> steps, int[] ids, bool lastVersion )
      {
         foreach( var step in steps ?? [] )
         {
            ids = step switch
            {
               FilterStep filter => Filter( filter, ids, lastVersion ),
               LinksStep links => DbLoodsmanSession.SEARCH_LinkedVersions( db, Ids( ids ), links.Direction == FindLinkDirection.Up, links.Recursive,
                  Names( links.LinkList?.Select( l => l.Name ) ), Found ),
               _ => Error.ThrowMethodNotSupported( "FindObjectsInContext2 (ResultStep)" )
            };
            ids = Run( step.Steps, ids, lastVersion );
         }
         return ids;
      }

      private int[] Filter( FilterStep filter, int[] ids, bool lastVersion )
      {
         if( filter.FileList != null || filter.PolynomGroupList?.Count > 0 || filter.PolynomPropertyList?.Count > 0 )
            return Error.ThrowMethodNotSupported( "FindObjectsInContext2 (FileList, PolynomGroupList, PolynomPropertyList)" );
         var attributes = filter.AttrList ?? [];
         return DbLoodsmanSession.SEARCH_FilterVersions( db, Ids( ids ), filter.ProductMask?.Value, filter.VersionMask?.Value, filter.IdMask?.ResultId,
            filter.IdMask?.ResultGuid?.Trim( '{', '}' ), NullIfEmpty( filter.Owner?.Name ), Names( filter.TypeList?.Select( t => t.Name ) ),
            Names( filter.StateList?.Select( s => s.Name ) ), Names( attributes.Select( a => a.AttrName ) ), Names( attributes.Select( a => a.AttrValue ?? "" ) ),
            DateMask.ParseDateMask( filter.CreatedDate?.StartDate, true ), DateMask.ParseDateMask( filter.CreatedDate?.EndDate, false ),
            DateMask.ParseDateMask( filter.ChangedDate?.StartDate, true ), DateMask.ParseDateMask( filter.ChangedDate?.EndDate, false ),
            lastVersion, Found );
      }

      private static int[] Found( Welletec.Plm.DbAccess.IDbQuery<DtoSearch_FoundVersion> query ) =>
         query.ExecuteList().Select( v => v._ID_VERSION ).ToArray();

      /// <summary> Null (every version) before a step has found anything. </summary>
      private static byte[] Ids( int[] ids ) => ids == null ? null : ConvertEx.ToBigEndian( ids );

      /// <summary> The names separated by chr(1); null for none. </summary>
      private static string Names( IEnumerable<string> names ) =>
         names == null || !names.Any() ? null : string.Join( '\u0001', names );

      private static string NullIfEmpty( string value ) => string.IsNullOrEmpty( value ) ? null : value;
   }
}
