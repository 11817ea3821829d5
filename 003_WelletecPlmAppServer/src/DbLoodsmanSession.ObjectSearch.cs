/*
 * Builds the SQL Server and PostgreSQL calls of the object-version search. SEARCH_FindObjects and
 * SEARCH_FindObjectsSimple hand an untyped query to the caller's executor. The filter and links
 * steps take an id list in the binary form and give an iterator a query typed as
 * DtoSearch_FoundVersion, and SEARCH_GetFoundVersions reads by such a list. Each method only
 * matches parameter keys to placeholders and returns the callback's result. Some strings are
 * coalesced to empty text and others are left null, which decides whether a procedure sees "" or
 * null.
 */
namespace Welletec.Plm.AppServer
{
   using System;
   using System.Data;
   using Welletec.Plm.DbAccess;

   /// <summary>
   /// Wrappers of MainSystem/ObjectSearchSystem: the search of object versions (Database/versionsearch.sql). Patterns and
   /// masks take '*' and '?'; lists of names are separated by chr(1); lists of ids are four big-endian bytes each, null
   /// for every version.
   /// </summary>
   internal static partial class DbLoodsmanSession
   {
      public static T SEARCH_FindObjects<T>(this DbSession db, string type, string product, string version, string state, Func<IDbQuery, T> executor)
      {
         const string MSSQL = "exec dbo.prFindObjects @p_stType = :type:, @p_stProduct = :product:, @p_stVersion = :version:, @p_stState = :state:";
         const string PGSQL = "exec dt_objects.prFindObjects(p_stType => :type:, p_stProduct => :product:, p_stVersion => :version:, p_stState => :state:, cr => :pCr:);";
         // All four names go out as text, with null turned into "". The '*' and '?' patterns are
         // passed as given, with no escaping or checking here.
         var parameters = new QueryParameters
         {
            { "type", DbType.String, type ?? "" },
            { "product", DbType.String, product ?? "" },
            { "version", DbType.String, version ?? "" },
            { "state", DbType.String, state ?? "" }
         };
         return executor(db.CreateQuery(nameof(SEARCH_FindObjects), MSSQL, PGSQL, parameters));
      }

      /// <summary> variant: 0 contains, 2 starts with, 4 equals, 6 mask; attributes and types: names. </summary>
      public static T SEARCH_FindObjectsSimple<T>(this DbSession db, string text, int variant, string attributes, byte[] context, string types,
         Func<IDbQuery, T> executor)
      {
         const string MSSQL = "exec dbo.prFindObjectsSimple @p_stText = :text:, @p_inVariant = :variant:, @p_stAttributes = :attributes:, @p_binContext = :context:, @p_stTypes = :types:";
         const string PGSQL = "exec dt_objects.prFindObjectsSimple(p_stText => :text:, p_inVariant => :variant:, p_stAttributes => :attributes:, p_binContext => :context:, p_stTypes => :types:, cr => :pCr:);";
         // context is the only value not coalesced, so a null byte array reaches the procedure as
         // null. variant is sent as a plain Int32 and is not checked against 0, 2, 4 or 6.
         var parameters = new QueryParameters
         {
            { "text", DbType.String, text ?? "" },
            { "variant", DbType.Int32, variant },
            { "attributes", DbType.String, attributes ?? "" },
            { "context", DbType.Binary, context },
            { "types", DbType.String, types ?? "" }
         };
         return executor(db.CreateQuery(nameof(SEARCH_FindObjectsSimple), MSSQL, PGSQL, parameters));
      }

      /// <summary> A filter step: a null condition (an empty list) does not restrict; attrNames and attrMasks go in pairs. </summary>
      public static T SEARCH_FilterVersions<T>(this DbSession db, byte[] ids, string product, string version, int? id, string guid, string owner,
         string types, string states, string attrNames, string attrMasks, DateTime? createdFrom, DateTime? createdTo, DateTime? changedFrom,
         DateTime? changedTo, bool lastVersion, Func<IDbQuery<DtoSearch_FoundVersion>, T> iterator)
      {
         const string MSSQL = "exec dbo.prFilterVersions @p_binIds = :ids:, @p_stProduct = :product:, @p_stVersion = :version:, @p_inId = :id:, @p_stGuid = :guid:, @p_stOwner = :owner:, @p_stTypes = :types:, @p_stStates = :states:, @p_stAttrNames = :attrNames:, @p_stAttrValues = :attrMasks:, @p_dtCreatedFrom = :createdFrom:, @p_dtCreatedTo = :createdTo:, @p_dtChangedFrom = :changedFrom:, @p_dtChangedTo = :changedTo:, @p_biLastVersion = :last:";
         const string PGSQL = "exec dt_objects.prFilterVersions(p_binIds => :ids:, p_stProduct => :product:, p_stVersion => :version:, p_inId => :id:, p_stGuid => :guid:, p_stOwner => :owner:, p_stTypes => :types:, p_stStates => :states:, p_stAttrNames => :attrNames:, p_stAttrValues => :attrMasks:, p_dtCreatedFrom => :createdFrom:, p_dtCreatedTo => :createdTo:, p_dtChangedFrom => :changedFrom:, p_dtChangedTo => :changedTo:, p_biLastVersion => :last:, cr => :pCr:);";
         // Only product, version, types and states are coalesced to "". id, guid, owner,
         // attrNames, attrMasks and the four dates keep null, so for them a null is what leaves
         // the condition out. attrMasks is bound to the procedure's attribute-values argument.
         // lastVersion is a plain bool and is always sent as true or false. In ids, two versions 1
         // and 258 are the eight bytes 00 00 00 01 00 00 01 02.
         var parameters = new QueryParameters
         {
            { "ids", DbType.Binary, ids },
            { "product", DbType.String, product ?? "" },
            { "version", DbType.String, version ?? "" },
            { "id", DbType.Int32, id },
            { "guid", DbType.String, guid },
            { "owner", DbType.String, owner },
            { "types", DbType.String, types ?? "" },
            { "states", DbType.String, states ?? "" },
            { "attrNames", DbType.String, attrNames },
            { "attrMasks", DbType.String, attrMasks },
            { "createdFrom", DbType.DateTime2, createdFrom },
            { "createdTo", DbType.DateTime2, createdTo },
            { "changedFrom", DbType.DateTime2, changedFrom },
            { "changedTo", DbType.DateTime2, changedTo },
            { "last", DbType.Boolean, lastVersion }
         };
         // The iterator receives IDbQuery<DtoSearch_FoundVersion>, the same query type
         // SEARCH_LinkedVersions gives, so one iterator can take the result of either step.
         return iterator(db.CreateQuery<DtoSearch_FoundVersion>(nameof(SEARCH_FilterVersions), MSSQL, PGSQL, parameters));
      }

      /// <summary> A links step: the versions below those of the list (up: above), by links of the named types (none: all). </summary>
      public static T SEARCH_LinkedVersions<T>(this DbSession db, byte[] ids, bool up, bool recursive, string linkTypes,
         Func<IDbQuery<DtoSearch_FoundVersion>, T> iterator)
      {
         const string MSSQL = "exec dbo.prLinkedVersions @p_binIds = :ids:, @p_biUp = :up:, @p_biRecursive = :recursive:, @p_stLinkTypes = :linkTypes:";
         const string PGSQL = "exec dt_objects.prLinkedVersions(p_binIds => :ids:, p_biUp => :up:, p_biRecursive => :recursive:, p_stLinkTypes => :linkTypes:, cr => :pCr:);";
         // A null linkTypes becomes "", which stands for all link types. up and recursive go out
         // as Boolean values, not as the Int32 1 or 0 that the org-structure wrappers send for
         // their flags.
         var parameters = new QueryParameters
         {
            { "ids", DbType.Binary, ids },
            { "up", DbType.Boolean, up },
            { "recursive", DbType.Boolean, recursive },
            { "linkTypes", DbType.String, linkTypes ?? "" }
         };
         return iterator(db.CreateQuery<DtoSearch_FoundVersion>(nameof(SEARCH_LinkedVersions), MSSQL, PGSQL, parameters));
      }

      public static T SEARCH_GetFoundVersions<T>(this DbSession db, byte[] ids, Func<IDbQuery, T> executor)
      {
         const string MSSQL = "exec dbo.prGetFoundVersions @p_binIds = :ids:";
         const string PGSQL = "exec dt_objects.prGetFoundVersions(p_binIds => :ids:, cr => :pCr:);";
         // ids is passed exactly as given, so a null list reaches the procedure as null rather
         // than as an empty byte array.
         return executor(db.CreateQuery(nameof(SEARCH_GetFoundVersions), MSSQL, PGSQL, new QueryParameters { { "ids", DbType.Binary, ids } }));
      }
   }
}
