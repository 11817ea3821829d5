namespace Welletec.Plm.AppServer
{
   using System;
   using System.Data;
   using Welletec.Plm.AppServer.Audit;
   using Welletec.Plm.DbAccess;

   /// <summary>
   /// Wrappers that BoReference/PreviewBoObjectProvider reads a version that refers to a catalogue object by: its versions,
   /// attributes and links (objectinfo.sql and objectinfo_values.sql, under the names the provider calls them by) and the
   /// catalogue references of its values, state and links (objectwrite_entries.sql).
   /// </summary>
   internal static partial class DbLoodsmanSession
   {
      private static QueryParameters VersionLock(int versionId, int lockId) =>
         new() { { "version", DbType.Int32, versionId }, { "lock", DbType.Int32, lockId } };

      /// <summary> The versions of the object; dt and showActualVersion are not used (versions keep no history). </summary>
      public static T PROC_GetProductVersions<T>(this DbSession db, string type, string product, DateTime dt, int showActualVersion,
         Func<IDbQuery<DtoPROC_GetProductVersions>, T> executor) =>
         executor( db.CreateQuery<DtoPROC_GetProductVersions>( nameof( PROC_GetProductVersions ),
            "exec dbo.prGetVersionList @p_stType = :type:, @p_inIdType = 0, @p_stProduct = :product:, @p_inIdMain = 0",
            "exec dt_objects.prGetVersionList(p_stType => :type:, p_inIdType => 0, p_stProduct => :product:, p_inIdMain => 0, cr => :pCr:);",
            new QueryParameters { { "type", DbType.String, type }, { "product", DbType.String, product } } ) );

      /// <summary> The attribute values of the version with the system ones (mode 3 of GetInfoAboutVersion). </summary>
      public static T PROC_GetInfoAboutVersion_3<T>(this DbSession db, int versionId, string type, string product, string version, int lockId,
         Func<IDbQuery<DtoPROC_GetInfoAboutVersion_3>, T> executor) =>
         executor( db.CreateQuery<DtoPROC_GetInfoAboutVersion_3>( nameof( PROC_GetInfoAboutVersion_3 ),
            "exec dbo.prGetVersionAttributes @p_stType = :type:, @p_stProduct = :product:, @p_stVersion = :version:, @p_inIdVersion = :id:, @p_biWithSystem = 1",
            "exec dt_objects.prGetVersionAttributes(p_stType => :type:, p_stProduct => :product:, p_stVersion => :version:, p_inIdVersion => :id:, p_biWithSystem => 1::smallint, cr => :pCr:);",
            VersionParameters( type, product, version, versionId ) ) );

      /// <summary> Mode 15 of GetInfoAboutVersion (prGetVersionFullInfo); dt is not used: versions keep no history. </summary>
      public static T DA_GetInfoAboutVersion_15<T>(this DbSession db, string type, string product, string version, int versionId, DateTime dt, int lockId,
         Func<IDbQuery<DtoDA_GetInfoAboutVersion_15>, T> executor, QueryAuditOptions auditOptions) =>
         executor( db.CreateQuery<DtoDA_GetInfoAboutVersion_15>( nameof( DA_GetInfoAboutVersion_15 ),
            "exec dbo.prGetVersionFullInfo @p_stType = :type:, @p_stProduct = :product:, @p_stVersion = :version:, @p_inIdVersion = :id:",
            "exec dt_objects.prGetVersionFullInfo(p_stType => :type:, p_stProduct => :product:, p_stVersion => :version:, p_inIdVersion => :id:, cr => :pCr:);",
            VersionParameters( type, product, version, versionId ) ) );

      /// <summary> The attribute values of the link with the system ones. </summary>
      public static T PROC_GetLinkAttributes2<T>(this DbSession db, int linkId, int mode, int lockId, Func<IDbQuery<DtoPROC_GetLinkAttributes2>, T> executor) =>
         executor( db.CreateQuery<DtoPROC_GetLinkAttributes2>( nameof( PROC_GetLinkAttributes2 ), "exec dbo.prGetLinkAttributes @p_inIdLink = :link:, @p_biWithSystem = 1",
            "exec dt_objects.prGetLinkAttributes(p_inIdLink => :link:, p_biWithSystem => 1::smallint, cr => :pCr:);", new QueryParameters { { "link", DbType.Int32, linkId } } ) );

      /// <summary> The binary value of the attribute of the link (linkId not 0) or the version. </summary>
      public static T PROC_GetImageValue<T>(this DbSession db, int linkId, int versionId, string type, string product, string version, string attrName, int lockId,
         Func<IDbQuery<DtoPROC_GetImageValue>, T> executor)
      {
         var parameters = VersionParameters( type, product, version, versionId );
         parameters.Add( "attr", DbType.String, attrName );
         parameters.Add( "link", DbType.Int32, linkId );
         return executor( db.CreateQuery<DtoPROC_GetImageValue>( nameof( PROC_GetImageValue ),
            "exec dbo.prGetAttrContent @p_stType = :type:, @p_stProduct = :product:, @p_stVersion = :version:, @p_inIdVersion = :id:, @p_stAttr = :attr:, @p_inIdLink = :link:",
            "exec dt_objects.prGetAttrContent(p_stType => :type:, p_stProduct => :product:, p_stVersion => :version:, p_inIdVersion => :id:, p_stAttr => :attr:, p_inIdLink => :link:, cr => :pCr:);",
            parameters ) );
      }

      /// <summary> The values of the version's attributes taken by a type binding's rules (a binding rule and no location). </summary>
      public static T PROC_GetBODependentAttrReferences<T>(this DbSession db, int versionId, int lockId, Func<IDbQuery<DtoPROC_GetBODependentAttrReferences>, T> executor) =>
         executor( db.CreateQuery<DtoPROC_GetBODependentAttrReferences>( nameof( PROC_GetBODependentAttrReferences ),
            "exec dbo.prGetBODependentAttrReferences @p_inKind = 0, @p_inId = :version:, @p_inIdLock = :lock:",
            "exec dt_select.prGetBODependentAttrReferences(p_inKind => 0, p_inId => :version:, p_inIdLock => :lock:, cr => :pCr:);", VersionLock( versionId, lockId ) ) );

      public static T PROC_GetBODependentLinkAttrReferences<T>(this DbSession db, int linkId, int lockId, Func<IDbQuery<DtoPROC_GetBODependentLinkAttrReferences>, T> executor) =>
         executor( db.CreateQuery<DtoPROC_GetBODependentLinkAttrReferences>( nameof( PROC_GetBODependentLinkAttrReferences ),
            "exec dbo.prGetBODependentAttrReferences @p_inKind = 1, @p_inId = :version:, @p_inIdLock = :lock:",
            "exec dt_select.prGetBODependentAttrReferences(p_inKind => 1, p_inId => :version:, p_inIdLock => :lock:, cr => :pCr:);", VersionLock( linkId, lockId ) ) );

      /// <summary> The version's state and the type binding (with a state rule) it refers to the catalogue by. </summary>
      public static T PROC_GetBOStateReference<T>(this DbSession db, int versionId, int lockId, Func<IDbQuery<DtoPROC_GetBOStateReference>, T> executor) =>
         executor( db.CreateQuery<DtoPROC_GetBOStateReference>( nameof( PROC_GetBOStateReference ),
            "exec dbo.prGetBOStateReference @p_inIdVersion = :version:, @p_inIdLock = :lock:",
            "exec dt_select.prGetBOStateReference(p_inIdVersion => :version:, p_inIdLock => :lock:, cr => :pCr:);", VersionLock( versionId, lockId ) ) );

      /// <summary> The links below the version, those to versions that refer to catalogue objects marked (_IS_BO_LINK). </summary>
      public static T PROC_GetLinksBOMapped<T>(this DbSession db, int versionId, int lockId, Func<IDbQuery<DtoPROC_GetLinksBOMapped>, T> executor) =>
         executor( db.CreateQuery<DtoPROC_GetLinksBOMapped>( nameof( PROC_GetLinksBOMapped ),
            "exec dbo.prGetLinksBOMapped @p_inIdVersion = :version:, @p_inIdLock = :lock:",
            "exec dt_select.prGetLinksBOMapped(p_inIdVersion => :version:, p_inIdLock => :lock:, cr => :pCr:);", VersionLock( versionId, lockId ) ) );

      /// <summary> The work project in which the version was deleted: 0, versions are deleted at once (objectwrite.sql). </summary>
      public static int DA_GetDeletedVersionLockId(this DbSession db, int versionId)
      {
         const string MSSQL = "exec dbo.prGetDeletedVersionLockId @p_inIdVersion = :version:, @p_inIdLock = :pResult: out";
         const string PGSQL = "exec dt_select.prGetDeletedVersionLockId(p_inIdVersion => :version:, p_inIdLock => :pResult:);";
         var parameters = new QueryParameters { { "version", DbType.Int32, versionId }, { "pResult", ParameterDirection.Output, DbType.Int32 } };
         return db.ExecuteCommand( nameof( DA_GetDeletedVersionLockId ), MSSQL, PGSQL, parameters ).GetOutputParameter<int>( "pResult" );
      }
   }
}
