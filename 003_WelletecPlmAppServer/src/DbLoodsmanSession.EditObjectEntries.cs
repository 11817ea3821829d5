/*
 * Extension methods on DbSession that wrap the stored procedures for link entries, absolute
 * entries and their borrows, catalogue objects of versions, type changes and project marks. Each
 * pairs a SQL Server text in the dbo schema with a PostgreSQL text in dt_linkEntries, dt_objects
 * or dt_attributes. The private helpers Rows and Ids build the two most common shapes, a JSON rows
 * text or an id list text, and pass the query to the caller's executor, which runs it and decides
 * T. Other wrappers run at once: ExecuteList gives typed rows, and ExecuteCommand runs a command
 * and, for the two lookups, hands back an output parameter. The temporary-table makers drop any
 * table of the same name first, and such a table must exist on the session before the procedure
 * that reads it runs.
 */
namespace Welletec.Plm.AppServer
{
   using System;
   using System.Collections.Generic;
   using System.Data;
   using Welletec.Plm.AppServer.Audit;
   using Welletec.Plm.AppServer.Common;
   using Welletec.Plm.DbAccess;

   /// <summary>
   /// Wrappers of MainSystem/EditObjectSystem's link entries, absolute entries and their borrows, link order, display values,
   /// project marks, type changes and catalogue references (Database/objectwrite_entries.sql); the reads of ObjectInfoSystem
   /// on them. A batch's rows go as a JSON array, a list of ids as a comma-separated text.
   /// </summary>
   internal static partial class DbLoodsmanSession
   {
      /// <summary>
      /// Rows puts the same procedure name into both texts; its PostgreSQL schema is always
      /// dt_linkEntries and its SQL Server schema always dbo, so it fits only procedures that exist
      /// under those names in both. rows is passed as given, a null included.
      /// </summary>
      private static T Rows<T>(DbSession db, string name, string procedure, string rows, Func<IDbQuery, T> executor) =>
         executor( db.CreateQuery( name, $"exec dbo.{procedure} @p_jsRows = :rows:", $"exec dt_linkEntries.{procedure}(p_jsRows => :rows:, cr => :pCr:);",
            new QueryParameters { { "rows", DbType.String, rows } } ) );

      /// <summary>
      /// Ids lets the caller choose the PostgreSQL schema, while the SQL Server side stays in dbo;
      /// a null id list is sent as an empty text, so the procedure sees an empty text rather than a
      /// database null.
      /// </summary>
      private static T Ids<T>(DbSession db, string name, string schema, string procedure, string ids, Func<IDbQuery, T> executor) =>
         executor( db.CreateQuery( name, $"exec dbo.{procedure} @p_stIds = :ids:", $"exec {schema}.{procedure}(p_stIds => :ids:, cr => :pCr:);",
            new QueryParameters { { "ids", DbType.String, ids ?? "" } } ) );

      /// <summary>
      /// Only the procedure name differs between this and PROC_UpdateLinkEntries below; the JSON
      /// text is not parsed or checked on this side.
      /// </summary>
      public static T PROC_AddLinkEntries<T>(this DbSession db, string rows, Func<IDbQuery, T> executor) =>
         Rows( db, nameof( PROC_AddLinkEntries ), "prAddLinkEntries", rows, executor );

      public static T PROC_UpdateLinkEntries<T>(this DbSession db, string rows, Func<IDbQuery, T> executor) =>
         Rows( db, nameof( PROC_UpdateLinkEntries ), "prUpdateLinkEntries", rows, executor );

      /// <summary>
      /// Deletion takes an id list, not JSON rows, so it goes through Ids with the dt_linkEntries
      /// schema.
      /// </summary>
      public static T PROC_DeleteLinkEntries<T>(this DbSession db, string ids, Func<IDbQuery, T> executor) =>
         Ids( db, nameof( PROC_DeleteLinkEntries ), "dt_linkEntries", "prDeleteLinkEntries", ids, executor );

      public static T PROC_SetLinkEntryAttributeValues<T>(this DbSession db, string rows, bool delete, Func<IDbQuery, T> executor)
      {
         const string MSSQL = "exec dbo.prSetLinkEntryAttributeValues @p_jsRows = :rows:, @p_biDelete = :delete:";
         const string PGSQL = "exec dt_linkEntries.prSetLinkEntryAttributeValues(p_jsRows => :rows:, p_biDelete => :delete:, cr => :pCr:);";
         // delete goes as a Boolean beside the rows; this wrapper is written out because Rows
         // carries no second parameter.
         var parameters = new QueryParameters { { "rows", DbType.String, rows }, { "delete", DbType.Boolean, delete } };
         return executor( db.CreateQuery( nameof( PROC_SetLinkEntryAttributeValues ), MSSQL, PGSQL, parameters ) );
      }

      /// <summary>
      /// The link-ids read, the attribute read below and the borrows read all reuse Ids with
      /// dt_linkEntries; only PROC_GetInfoAboutVersionsBO switches the PostgreSQL schema to
      /// dt_objects.
      /// </summary>
      public static T PROC_GetLinksEntries<T>(this DbSession db, string linkIds, Func<IDbQuery, T> executor) =>
         Ids( db, nameof( PROC_GetLinksEntries ), "dt_linkEntries", "prGetLinksEntries", linkIds, executor );

      public static T PROC_GetLinkEntriesAttributes<T>(this DbSession db, string linkEntryIds, Func<IDbQuery, T> executor) =>
         Ids( db, nameof( PROC_GetLinkEntriesAttributes ), "dt_linkEntries", "prGetLinkEntriesAttributes", linkEntryIds, executor );

      /// <summary>
      /// Unlike Ids, this typed read passes linkEntryIds without turning null into an empty text.
      /// Its rows share the DtoPROC_GetLinkEntriesPlacement shape with
      /// PROC_GetLinkEntriesPlacement, which selects by lock id instead.
      /// </summary>
      public static T PROC_GetEntriesPlacements<T>(this DbSession db, string linkEntryIds, Func<IDbQuery<DtoPROC_GetLinkEntriesPlacement>, T> executor) =>
         executor( db.CreateQuery<DtoPROC_GetLinkEntriesPlacement>( nameof( PROC_GetEntriesPlacements ), "exec dbo.prGetEntriesPlacements @p_stIds = :ids:",
            "exec dt_linkEntries.prGetEntriesPlacements(p_stIds => :ids:, cr => :pCr:);", new QueryParameters { { "ids", DbType.String, linkEntryIds } } ) );

      public static T PROC_GetAbsEntriesBorrows<T>(this DbSession db, string absEntryIds, Func<IDbQuery, T> executor) =>
         Ids( db, nameof( PROC_GetAbsEntriesBorrows ), "dt_linkEntries", "prGetAbsEntriesBorrows", absEntryIds, executor );

      public static T PROC_GetInfoAboutVersionsBO<T>(this DbSession db, string ids, Func<IDbQuery, T> executor) =>
         Ids( db, nameof( PROC_GetInfoAboutVersionsBO ), "dt_objects", "prGetInfoAboutVersionsBO", ids, executor );

      /// <summary> The paths are comma-separated entry ids, each below the one before, the first below its version. </summary>
      public static T PROC_CreateAbsEntryBorrow<T>(this DbSession db, int sourceVersionId, string sourcePath, int targetVersionId, string targetPath,
         Func<IDbQuery, T> executor)
      {
         // As an example of a path, sourcePath "3,7" names entry 7 below entry 3, which sits below
         // the source version; both paths go as plain text and are not split here.
         const string MSSQL = "exec dbo.prCreateAbsEntryBorrow @p_inIdSourceVersion = :source:, @p_stSourcePath = :sourcePath:, @p_inIdTargetVersion = :target:, @p_stTargetPath = :targetPath:";
         const string PGSQL = "exec dt_linkEntries.prCreateAbsEntryBorrow(p_inIdSourceVersion => :source:, p_stSourcePath => :sourcePath:, p_inIdTargetVersion => :target:, p_stTargetPath => :targetPath:, cr => :pCr:);";
         var parameters = new QueryParameters
         {
            { "source", DbType.Int32, sourceVersionId }, { "sourcePath", DbType.String, sourcePath },
            { "target", DbType.Int32, targetVersionId }, { "targetPath", DbType.String, targetPath }
         };
         return executor( db.CreateQuery( nameof( PROC_CreateAbsEntryBorrow ), MSSQL, PGSQL, parameters ) );
      }

      /// <summary>
      /// Takes a single absolute entry id as Int32, not a list, so it builds its query directly
      /// instead of going through Ids.
      /// </summary>
      public static T PROC_DeleteAbsEntry<T>(this DbSession db, int absEntryId, Func<IDbQuery, T> executor) =>
         executor( db.CreateQuery( nameof( PROC_DeleteAbsEntry ), "exec dbo.prDeleteAbsEntry @p_inIdAbsEntry = :id:",
            "exec dt_linkEntries.prDeleteAbsEntry(p_inIdAbsEntry => :id:, cr => :pCr:);", new QueryParameters { { "id", DbType.Int32, absEntryId } } ) );

      public static void PROC_CreateLastLinkEntriesWithParamsTable(this DbSession db)
      {
         // On SQL Server the #LastLinkEntriesWithParams table is dropped if present and recreated,
         // so each call starts it empty. The PostgreSQL twin is named
         // tmpLastLinkEntriesWithParams, so the procedures on each side read a different table
         // name.
         const string MSSQL = @"if object_id('TempDb..#LastLinkEntriesWithParams') is not null drop table #LastLinkEntriesWithParams
  create table #LastLinkEntriesWithParams (inPathNumber int, inIdAbsEntrySource int, stCADKey nvarchar(max), stBORepresentationKey nvarchar(255),
    reMinQuantity float, reMaxQuantity float)";
         // on commit preserve rows keeps the PostgreSQL temporary table's rows after each commit
         // for the rest of the session, close to how a # table lives on SQL Server; drop table if
         // exists does the reset.
         const string PGSQL = @"drop table if exists tmpLastLinkEntriesWithParams;
  create temporary table tmpLastLinkEntriesWithParams (inPathNumber int, inIdAbsEntrySource int, stCADKey text, stBORepresentationKey text,
    reMinQuantity float8, reMaxQuantity float8) on commit preserve rows;";
         db.ExecuteCommand( nameof( PROC_CreateLastLinkEntriesWithParamsTable ), MSSQL, PGSQL, new QueryParameters() );
      }

      /// <summary> The path of link entries (inOrder from the root) that PROC_CreateAbsEntryBorrowed and PROC_GetLinkEntriesPlacement read. </summary>
      public static void PROC_CreateAbsEntryPathTable(this DbSession db)
      {
         // #AbsEntryPath on SQL Server and tmpAbsEntryPath on PostgreSQL hold (inOrder,
         // inIdLinkEntry) pairs. Recreation empties the table, so the rows for a path have to be
         // put in after this call and before the procedure that reads them.
         const string MSSQL = @"if object_id('TempDb..#AbsEntryPath') is not null drop table #AbsEntryPath
  create table #AbsEntryPath (inOrder int, inIdLinkEntry int)";
         const string PGSQL = @"drop table if exists tmpAbsEntryPath;
  create temporary table tmpAbsEntryPath (inOrder int, inIdLinkEntry int) on commit preserve rows;";
         db.ExecuteCommand( nameof( PROC_CreateAbsEntryPathTable ), MSSQL, PGSQL, new QueryParameters() );
      }

      public static List<DtoPROC_ReCreateStructuralLinkWithLinkEntries> PROC_ReCreateStructuralLinkWithLinkEntries(this DbSession db, int rootTargetVersionId,
         int targetLinkId, string linkName, int borrowedVersionId, int parentTargetVersionId, int lockId)
      {
         const string MSSQL = @"exec dbo.prReCreateStructuralLinkWithLinkEntries @p_inIdVersionRootTarget = :root:, @p_inIdLinkTarget = :target:,
  @p_stLinkTypeNameTarget = :link:, @p_inIdVersionBorrowed = :borrowed:, @p_inIdParent = :parent:, @p_inIdLock = :lock:";
         const string PGSQL = @"exec dt_linkEntries.prReCreateStructuralLinkWithLinkEntries(p_inIdVersionRootTarget => :root:, p_inIdLinkTarget => :target:,
  p_stLinkTypeNameTarget => :link:, p_inIdVersionBorrowed => :borrowed:, p_inIdParent => :parent:, p_inIdLock => :lock:, cr => :pCr:);";
         var parameters = new QueryParameters
         {
            { "root", DbType.Int32, rootTargetVersionId }, { "target", DbType.Int32, targetLinkId }, { "link", DbType.String, linkName },
            { "borrowed", DbType.Int32, borrowedVersionId }, { "parent", DbType.Int32, parentTargetVersionId }, { "lock", DbType.Int32, lockId }
         };
         // The query runs at once with ExecuteList rather than through an executor, so the caller
         // always gets a fully read List of DtoPROC_ReCreateStructuralLinkWithLinkEntries.
         return db.CreateQuery<DtoPROC_ReCreateStructuralLinkWithLinkEntries>( nameof( PROC_ReCreateStructuralLinkWithLinkEntries ), MSSQL, PGSQL, parameters )
            .ExecuteList();
      }

      public static void PROC_CreateAbsEntryBorrowed(this DbSession db, int rootVersionId, int absEntrySourceId, int lockId)
      {
         // There is no cr argument on PostgreSQL and ExecuteCommand is used on both, so nothing is
         // read back; the procedure works from the session's path table together with the root
         // version, source entry and lock.
         const string MSSQL = "exec dbo.prCreateAbsEntryBorrowed @p_inIdVersionRoot = :root:, @p_inIdAbsEntrySource = :source:, @p_inIdLock = :lock:";
         const string PGSQL = "exec dt_linkEntries.prCreateAbsEntryBorrowed(p_inIdVersionRoot => :root:, p_inIdAbsEntrySource => :source:, p_inIdLock => :lock:);";
         var parameters = new QueryParameters { { "root", DbType.Int32, rootVersionId }, { "source", DbType.Int32, absEntrySourceId }, { "lock", DbType.Int32, lockId } };
         db.ExecuteCommand( nameof( PROC_CreateAbsEntryBorrowed ), MSSQL, PGSQL, parameters );
      }

      /// <summary>
      /// Selects by lock id and reads the whole result into a list at once.
      /// </summary>
      public static List<DtoPROC_GetLinkEntriesPlacement> PROC_GetLinkEntriesPlacement(this DbSession db, int lockId) =>
         db.CreateQuery<DtoPROC_GetLinkEntriesPlacement>( nameof( PROC_GetLinkEntriesPlacement ), "exec dbo.prGetLinkEntriesPlacement @p_inIdLock = :lock:",
            "exec dt_linkEntries.prGetLinkEntriesPlacement(p_inIdLock => :lock:, cr => :pCr:);", new QueryParameters { { "lock", DbType.Int32, lockId } } ).ExecuteList();

      /// <summary>
      /// Forwards to the overload of the same name that takes an executor, passing
      /// Result.List&lt;DtoPROC_CheckLinkEntriesPathOnCalcPlacement&gt;, so this form always
      /// returns the rows as a list.
      /// </summary>
      public static List<DtoPROC_CheckLinkEntriesPathOnCalcPlacement> PROC_CheckLinkEntriesPathOnCalcPlacement(this DbSession db, int pLockId) =>
         PROC_CheckLinkEntriesPathOnCalcPlacement( db, pLockId, Result.List<DtoPROC_CheckLinkEntriesPathOnCalcPlacement> );

      public static int PROC_GetParentByLinkEntryForBorrowed(this DbSession db, int linkEntryId)
      {
         // On SQL Server the version comes back through the out parameter; on PostgreSQL the same
         // :pResult: placeholder is bound to p_inIdVersion. The parameter is declared with
         // ParameterDirection.Output so that it is read back after the call.
         const string MSSQL = "exec dbo.prGetParentByLinkEntryForBorrowed @p_inIdLinkEntry = :entry:, @p_inIdVersion = :pResult: out";
         const string PGSQL = "exec dt_linkEntries.prGetParentByLinkEntryForBorrowed(p_inIdLinkEntry => :entry:, p_inIdVersion => :pResult:);";
         var parameters = new QueryParameters { { "entry", DbType.Int32, linkEntryId }, { "pResult", ParameterDirection.Output, DbType.Int32 } };
         // ExecuteCommand's return value carries the output parameters, and
         // GetOutputParameter<int>("pResult") takes the value under the same name the parameter
         // was declared with.
         return db.ExecuteCommand( nameof( PROC_GetParentByLinkEntryForBorrowed ), MSSQL, PGSQL, parameters ).GetOutputParameter<int>( "pResult" );
      }

      /// <summary> The version below the links of the entries of #ids. </summary>
      public static int PROC_GetVersionByLinkEntriesForBorrowed(this DbSession db)
      {
         // Takes no input: the link entries come from #ids, which PROC_ReCreateTableIds recreates
         // empty, so that must have run and #ids must hold the entry ids on this session first.
         const string MSSQL = "exec dbo.prGetVersionByLinkEntriesForBorrowed @p_inIdVersion = :pResult: out";
         const string PGSQL = "exec dt_linkEntries.prGetVersionByLinkEntriesForBorrowed(p_inIdVersion => :pResult:);";
         var parameters = new QueryParameters { { "pResult", ParameterDirection.Output, DbType.Int32 } };
         return db.ExecuteCommand( nameof( PROC_GetVersionByLinkEntriesForBorrowed ), MSSQL, PGSQL, parameters ).GetOutputParameter<int>( "pResult" );
      }

      public static void PROC_ReplaceBoObject(this DbSession db, int oldVersionId, int newVersionId, int lockId, QueryAuditOptions auditOptions)
      {
         const string MSSQL = "exec dbo.prReplaceBoObject @p_inIdOldVersion = :old:, @p_inIdNewVersion = :new:, @p_inIdLock = :lock:";
         // The old and new version ids and the lock go as Int32; there is no cr argument, so the
         // call returns nothing to read.
         const string PGSQL = "exec dt_objects.prReplaceBoObject(p_inIdOldVersion => :old:, p_inIdNewVersion => :new:, p_inIdLock => :lock:);";
         var parameters = new QueryParameters { { "old", DbType.Int32, oldVersionId }, { "new", DbType.Int32, newVersionId }, { "lock", DbType.Int32, lockId } };
         db.ExecuteCommand( nameof( PROC_ReplaceBoObject ), MSSQL, PGSQL, parameters );
      }

      /// <summary>
      /// Same forwarding pattern as the placement check above, with
      /// Result.List&lt;DtoPROC_GetVersionBOLocation&gt; as the executor.
      /// </summary>
      public static List<DtoPROC_GetVersionBOLocation> PROC_GetVersionBOLocation(this DbSession db, int oldVersionId) =>
         PROC_GetVersionBOLocation( db, oldVersionId, Result.List<DtoPROC_GetVersionBOLocation> );

      /// <summary> Mode 15 of GetInfoAboutVersion (objectinfo.sql's prGetVersionFullInfo); dt is not used: versions keep no history. </summary>
      public static List<DtoDA_GetInfoAboutVersion_15> DA_GetInfoAboutVersion_15(this DbSession db, int oldVersionId, DateTime dt, int lockId) =>
         db.CreateQuery<DtoDA_GetInfoAboutVersion_15>( nameof( DA_GetInfoAboutVersion_15 ),
            "exec dbo.prGetVersionFullInfo @p_stType = :type:, @p_stProduct = :product:, @p_stVersion = :version:, @p_inIdVersion = :id:",
            "exec dt_objects.prGetVersionFullInfo(p_stType => :type:, p_stProduct => :product:, p_stVersion => :version:, p_inIdVersion => :id:, cr => :pCr:);",
            VersionParameters( null, null, null, oldVersionId ) ).ExecuteList();

      /// <summary> Both versions of the link (objectinfo.sql's prGetLinksEnds, mode 2 of GetInfoAboutLink). </summary>
      public static T DA_GetInfoAboutLink_2<T>(this DbSession db, int linkId, int lockId, Func<IDbQuery<DtoDA_GetInfoAboutLink_2>, T> executor) =>
         executor( db.CreateQuery<DtoDA_GetInfoAboutLink_2>( nameof( DA_GetInfoAboutLink_2 ), "exec dbo.prGetLinksEnds @p_binIds = :ids:",
            "exec dt_objects.prGetLinksEnds(p_binIds => :ids:, cr => :pCr:);", new QueryParameters { { "ids", DbType.Binary, ConvertEx.ToBigEndian( [linkId] ) } } ) );

      /// <summary> kind: 0 the display value of a version's binary attribute value, 1 of a link's. </summary>
      public static T PROC_SetBlobAttributeDisplayValue<T>(this DbSession db, int kind, int id, string attrName, string displayName, Func<IDbQuery, T> executor)
      {
         const string MSSQL = "exec dbo.prSetBlobAttributeDisplayValue @p_inKind = :kind:, @p_inId = :id:, @p_stAttrName = :name:, @p_stAttrDisplayName = :display:";
         // This procedure lives in dt_attributes on PostgreSQL, the only wrapper here outside
         // dt_linkEntries and dt_objects.
         const string PGSQL = "exec dt_attributes.prSetBlobAttributeDisplayValue(p_inKind => :kind:, p_inId => :id:, p_stAttrName => :name:, p_stAttrDisplayName => :display:, cr => :pCr:);";
         var parameters = new QueryParameters
         {
            { "kind", DbType.Int32, kind }, { "id", DbType.Int32, id }, { "name", DbType.String, attrName }, { "display", DbType.String, displayName }
         };
         return executor( db.CreateQuery( nameof( PROC_SetBlobAttributeDisplayValue ), MSSQL, PGSQL, parameters ) );
      }

      public static T PROC_SetIsProject<T>(this DbSession db, string type, string product, bool isProject, Func<IDbQuery, T> executor)
      {
         // The object is named by its type and product texts rather than by an id, and isProject
         // goes as a Boolean.
         const string MSSQL = "exec dbo.prSetIsProject @p_stType = :type:, @p_stProduct = :product:, @p_biIsProject = :project:";
         const string PGSQL = "exec dt_objects.prSetIsProject(p_stType => :type:, p_stProduct => :product:, p_biIsProject => :project:, cr => :pCr:);";
         var parameters = new QueryParameters { { "type", DbType.String, type }, { "product", DbType.String, product }, { "project", DbType.Boolean, isProject } };
         return executor( db.CreateQuery( nameof( PROC_SetIsProject ), MSSQL, PGSQL, parameters ) );
      }

      public static T PROC_ChangeType<T>(this DbSession db, string type, string product, string newType, bool onlyReport, Func<IDbQuery, T> executor)
      {
         // Like PROC_SetIsProject, it names the object by type and product; onlyReport goes as a
         // Boolean, and the rows come back through executor for either value.
         const string MSSQL = "exec dbo.prChangeType @p_stType = :type:, @p_stProduct = :product:, @p_stNewType = :newType:, @p_biOnlyReport = :report:";
         const string PGSQL = "exec dt_objects.prChangeType(p_stType => :type:, p_stProduct => :product:, p_stNewType => :newType:, p_biOnlyReport => :report:, cr => :pCr:);";
         var parameters = new QueryParameters
         {
            { "type", DbType.String, type }, { "product", DbType.String, product }, { "newType", DbType.String, newType }, { "report", DbType.Boolean, onlyReport }
         };
         return executor( db.CreateQuery( nameof( PROC_ChangeType ), MSSQL, PGSQL, parameters ) );
      }

      /// <summary> The session's table of new versions (#suIds2: the id and the index of each) that PROC_SetNewVersionsIds reads. </summary>
      public static void suCreateIdsTable2(this DbSession db)
      {
         // #suIds2 on SQL Server and tmpSuIds2 on PostgreSQL hold (inId, inIndex) pairs. Each call
         // drops and recreates the table, so it has to be filled after this call and before
         // PROC_SetNewVersionsIds.
         const string MSSQL = @"if object_id('TempDb..#suIds2') is not null drop table #suIds2
  create table #suIds2 (inId int, inIndex int)";
         const string PGSQL = @"drop table if exists tmpSuIds2;
  create temporary table tmpSuIds2 (inId int, inIndex int) on commit preserve rows;";
         db.ExecuteCommand( nameof( suCreateIdsTable2 ), MSSQL, PGSQL, new QueryParameters() );
      }

      /// <summary> The new versions of #suIds2 become the session's new versions of the copying action (VersionCopyingOptions). </summary>
      public static void PROC_SetNewVersionsIds(this DbSession db, int action)
      {
         // action is the only argument; the versions come from the session's #suIds2 table, and
         // nothing is read back.
         const string MSSQL = "exec dbo.prSetNewVersionsIds @p_inAction = :action:";
         const string PGSQL = "exec dt_objects.prSetNewVersionsIds(p_inAction => :action:);";
         db.ExecuteCommand( nameof( PROC_SetNewVersionsIds ), MSSQL, PGSQL, new QueryParameters { { "action", DbType.Int32, action } } );
      }

      /// <summary> kind: 0 an attribute value of a version, 1 of a link; its catalogue object (binding rule, location), or none with delete. </summary>
      public static void PROC_SetAttrBo(this DbSession db, int kind, int id, string attrName, int bindingRuleId, string location, bool delete)
      {
         // kind picks a version (0) or a link (1) as the owner of the attribute value named
         // attrName; bindingRuleId and location go as given even when delete is true.
         const string MSSQL = "exec dbo.prSetAttrBo @p_inKind = :kind:, @p_inId = :id:, @p_stAttrName = :name:, @p_inIdBindingRule = :rule:, @p_stLocation = :location:, @p_biDelete = :delete:";
         const string PGSQL = "exec dt_objects.prSetAttrBo(p_inKind => :kind:, p_inId => :id:, p_stAttrName => :name:, p_inIdBindingRule => :rule:, p_stLocation => :location:, p_biDelete => :delete:);";
         var parameters = new QueryParameters
         {
            { "kind", DbType.Int32, kind }, { "id", DbType.Int32, id }, { "name", DbType.String, attrName }, { "rule", DbType.Int32, bindingRuleId },
            { "location", DbType.String, location }, { "delete", DbType.Boolean, delete }
         };
         db.ExecuteCommand( nameof( PROC_SetAttrBo ), MSSQL, PGSQL, parameters );
      }
   }
}
