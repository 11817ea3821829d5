// ReSharper disable InconsistentNaming
namespace Welletec.Plm.AppServer {
    using System;
    using System.Data;
    using Welletec.Plm.AppServer.Audit;
    using Welletec.Plm.AppServer.Audit.Model.Common;
    using Welletec.Plm.DbAccess;

    // ReSharper disable once InconsistentNaming
    internal static partial class DbLoodsmanSession {
        /// <summary>
        /// Wraps stored-procedure calls and session temporary-table setup for a DbSession; each
        /// method holds one SQL text for SQL Server and one for PostgreSQL and hands both to the
        /// session, together with a QueryParameters list whose names match the :name: placeholders
        /// in the texts. Calls that return nothing go through ExecuteCommand. Calls that yield rows
        /// are built with CreateQuery and passed to an executor delegate from the caller, and the
        /// delegate's return value becomes the method's result. The Create…Table methods drop or
        /// empty the table before use, so each call leaves an empty table: a # table on SQL Server
        /// and a tmp-prefixed temporary table on PostgreSQL. For the excluded-link table keyed on
        /// inIdLink, PostgreSQL creates it if missing, truncates it and gives ownership to
        /// session_user, while SQL Server drops it and creates it again.
        /// </summary>
        public static void PROC_CreatelinksToRecursiveCopyExcludedTable(this DbSession db) {
            const string MSSQL_1 = @"if object_id('TempDb..#linksToRecursiveCopyExcluded') is not null drop table #linksToRecursiveCopyExcluded
  create table #linksToRecursiveCopyExcluded
  (
    inIdLink int not null,
    primary key (inIdLink)
  )";
            const string PGSQL_1 = @"create temporary table if not exists tmpLinksToRecursiveCopyExcluded
  (
    inIdLink integer not null,
    primary key (inIdLink)
  );
  truncate table tmpLinksToRecursiveCopyExcluded;	
  alter table tmpLinksToRecursiveCopyExcluded owner to session_user;";
            var parameters = new QueryParameters();

            db.ExecuteCommand(nameof(PROC_CreatelinksToRecursiveCopyExcludedTable), MSSQL_1, PGSQL_1, parameters);
        }

        /// <summary>
        /// Sets the order of one link through prSetLinkOrder; link id, order and lock id are all
        /// bound as plain Int32, without the DbNull() call that most lock ids in this class go
        /// through.
        /// </summary>
        public static void PROC_SetLinkOrder(this DbSession db, int pLinkId, int pOrder, int pLockId) {
            const string MSSQL_1 = "exec dbo.prSetLinkOrder @p_inIdLink = :pLinkId:, @p_inOrder = :pOrder:, @p_inIdLock = :pLockId:";
            // On PostgreSQL the procedure sits in the dt_links schema and takes named arguments
            // with =>, while the SQL Server text uses @name = value; both texts use the same
            // :name: placeholders, so a single parameter list serves either one.
            const string PGSQL_1 = @"exec dt_links.prSetLinkOrder(p_inIdLink => :pLinkId:,
                               p_inOrder  => :pOrder:,
                               p_inIdLock => :pLockId:);";
            var parameters = new QueryParameters {
                { "pLinkId", DbType.Int32, pLinkId },
                { "pOrder", DbType.Int32, pOrder },
                { "pLockId", DbType.Int32, pLockId }
            };

            db.ExecuteCommand(nameof(PROC_SetLinkOrder), MSSQL_1, PGSQL_1, parameters);
        }

        /// <summary>
        /// Builds the query for prGetTmpFindContextWithLocation from a context id and an
        /// immediate-return flag, and returns the executor's result unchanged.
        /// </summary>
        public static T PROC_GetTmpFindContextWithLocation<T>(this DbSession db, bool pReturnImmediate, int pContextId, Func<IDbQuery<DtoPROC_GetTmpFindContextWithLocation>, T> executor) {
            const string MSSQL_1 = "exec dbo.prGetTmpFindContextWithLocation @p_biReturnImmediate = :pReturnImmediate:, @p_inIdContext = :pContextId:";
            // Only the PostgreSQL text passes an extra cr argument bound to :pCr:; pCr is not
            // among the parameters added below, here or in the other row-returning methods.
            const string PGSQL_1 = @"exec dt_find.prGetTmpFindContextWithLocation(p_biReturnImmediate => :pReturnImmediate:,
                                               p_inIdContext       => :pContextId:,
                                               cr                  => :pCr:);";
            var parameters = new QueryParameters {
                { "pReturnImmediate", DbType.Boolean, pReturnImmediate },
                { "pContextId", DbType.Int32, pContextId }
            };

            var query = db.CreateQuery<DtoPROC_GetTmpFindContextWithLocation>(nameof(PROC_GetTmpFindContextWithLocation), MSSQL_1, PGSQL_1, parameters);

            return executor(query);
        }

        /// <summary>
        /// Counterpart of the find-context query above, with the same two arguments, run as a
        /// command that returns no rows.
        /// </summary>
        public static void PROC_DeleteFromTmpFindContext(this DbSession db, bool pReturnImmediate, int pContextId) {
            const string MSSQL_1 = "exec dbo.prDeleteFromTmpFindContext @p_biReturnImmediate = :pReturnImmediate:, @p_inIdContext = :pContextId:";
            const string PGSQL_1 = @"exec dt_find.prDeleteFromTmpFindContext(p_biReturnImmediate => :pReturnImmediate:,
                                          p_inIdContext       => :pContextId:);";
            var parameters = new QueryParameters {
                { "pReturnImmediate", DbType.Boolean, pReturnImmediate },
                { "pContextId", DbType.Int32, pContextId }
            };

            db.ExecuteCommand(nameof(PROC_DeleteFromTmpFindContext), MSSQL_1, PGSQL_1, parameters);
        }

        /// <summary>
        /// Updates the CAD placement text of one link entry; pCheckRights is sent to the procedure
        /// as p_biCheckRights.
        /// </summary>
        public static void PROC_UpdateLinkEntryPlacement(this DbSession db, int pLinkEntryId, string pCadPlacement, bool pCheckRights, int pLockId) {
            const string MSSQL_1 = @"exec dbo.prUpdateLinkEntryPlacement @p_inIdLinkEntry  = :pLinkEntryId:,
                                      @p_stCADPlacement = :pCadPlacement:,
                                      @p_biCheckRights  = :pCheckRights:,
                                      @p_inIdLock       = :pLockId:";
            const string PGSQL_1 = @"exec dt_linkEntries.prUpdateLinkEntryPlacement(p_inIdLinkEntry  => :pLinkEntryId:,
                                                 p_stCADPlacement => :pCadPlacement:,
                                                 p_biCheckRights  => :pCheckRights:,
                                                 p_inIdLock       => :pLockId:);";
            // Only pLockId passes through DbNull() before binding; the link-entry id, placement
            // string and rights flag are bound as given.
            var parameters = new QueryParameters {
                { "pLinkEntryId", DbType.Int32, pLinkEntryId },
                { "pCadPlacement", DbType.String, pCadPlacement },
                { "pCheckRights", DbType.Boolean, pCheckRights },
                { "pLockId", DbType.Int32, pLockId.DbNull() }
            };

            db.ExecuteCommand(nameof(PROC_UpdateLinkEntryPlacement), MSSQL_1, PGSQL_1, parameters);
        }


        /// <summary>
        /// Creates an empty scratch table of abs entries; on SQL Server the 'U' argument to
        /// object_id restricts the existence test to a user table of that name before the drop.
        /// </summary>
        public static void PROC_CreateAddAbsEntriesTable(this DbSession db) {
            const string MSSQL_1 = @"if object_id('TempDb..#AddAbsEntries', 'U') is not null drop table #AddAbsEntries
  create table #AddAbsEntries 
    (
       inIndex               int,
       inIdVersion           int,                    
       uidGUID               uniqueidentifier, 
       uidAbsFamilyKey       uniqueidentifier,                    
       uidBorrowKey          uniqueidentifier,                    
       uidAbsFamilyKeySourse uniqueidentifier,                             
       biIsEquivalent        tinyint     
    )";
            // The PostgreSQL table has six columns that the SQL Server one lacks (inIdAbsEntry
            // through inErrorCode), uses uuid for uniqueidentifier and smallint for tinyint, and
            // keeps its rows across commits through on commit preserve rows.
            const string PGSQL_1 = @"drop table if exists tmpAddAbsEntries;
  create temporary table tmpAddAbsEntries
    (
       inIndex               int,
       inIdVersion           int,                    
       uidGUID               uuid, 
       uidAbsFamilyKey       uuid,                    
       uidBorrowKey          uuid,                    
       uidAbsFamilyKeySourse uuid,                             
       biIsEquivalent        smallint,
       inIdAbsEntry          int,
       uidFamilyKeyLast      uuid, 
       inIdLockVersion       int,
       inIdMain              int,
       isValid               smallint,
       inErrorCode           int       
    )
  on commit preserve rows;";
            var parameters = new QueryParameters();

            db.ExecuteCommand(nameof(PROC_CreateAddAbsEntriesTable), MSSQL_1, PGSQL_1, parameters);
        }

        /// <summary>
        /// Creates an empty scratch table of family keys with inIndex and inOrder columns; inIndex
        /// carries the same name as the column in the abs-entries table above. Neither table has a
        /// key, so duplicate rows are accepted.
        /// </summary>
        public static void PROC_CreateAddAbsEntriesPathTable(this DbSession db) {
            const string MSSQL_1 = @"if object_id('TempDb..#AddAbsEntriesPath', 'U') is not null drop table #AddAbsEntriesPath
  create table #AddAbsEntriesPath 
    (
       inIndex      int,
       inOrder      int,
       uidFamilyKey uniqueidentifier
    )";
            const string PGSQL_1 = @"drop table if exists tmpAddAbsEntriesPath;
  create temporary table tmpAddAbsEntriesPath
    (
       inIndex      int,
       inOrder      int,
       uidFamilyKey uuid
    )
  on commit preserve rows;";
            var parameters = new QueryParameters();

            db.ExecuteCommand(nameof(PROC_CreateAddAbsEntriesPathTable), MSSQL_1, PGSQL_1, parameters);
        }

        /// <summary>
        /// Runs prAddAbsEntries, whose only bound input is the lock id (through DbNull()); the
        /// query object goes to the executor and its result is returned.
        /// </summary>
        public static T PROC_AddAbsEntries<T>(this DbSession db, int pLockId, Func<IDbQuery<DtoPROC_AddAbsEntries>, T> executor) {
            const string MSSQL_1 = "exec dbo.prAddAbsEntries @p_inIdLock = :pLockId:";
            const string PGSQL_1 = "exec dt_linkEntries.prAddAbsEntries(p_inIdLock => :pLockId:, cr => :pCr:);";
            var parameters = new QueryParameters {
                { "pLockId", DbType.Int32, pLockId.DbNull() }
            };

            var query = db.CreateQuery<DtoPROC_AddAbsEntries>(nameof(PROC_AddAbsEntries), MSSQL_1, PGSQL_1, parameters);

            return executor(query);
        }

        /// <summary>
        /// Copies layer data through prInsLayerUsingIntContext and reports the procedure's row
        /// count through pRows.
        /// </summary>
        public static void PROC_InsLayerUsingIntContext(this DbSession db, string pSourceLayerId, string pDestinationLayerId, string pLinkType, bool pIsInverse, string pTypeFilter, string pProductFilter, string pVersionFilter, int pMaskId, int pLockId, out int pRows) {
            // The SQL Server text marks the row-count argument with the output keyword; the
            // PostgreSQL text names it like an input, and its direction comes from the Output
            // entry in the parameter list.
            const string MSSQL_1 = @"exec dbo.prInsLayerUsingIntContext @p_stSourceLayerId      = :pSourceLayerId:,
                                     @p_stDestinationLayerId = :pDestinationLayerId:,
                                     @p_stLinkType           = :pLinkType:,
                                     @p_biIsInverse          = :pIsInverse:,
                                     @p_stTypeFilter         = :pTypeFilter:,
                                     @p_stProductFilter      = :pProductFilter:,
                                     @p_stVersionFilter      = :pVersionFilter:,
                                     @p_inMaskId             = :pMaskId:,
                                     @p_inIdLock             = :pLockId:,
                                     @p_inRowCount           = :pRows: output";
            const string PGSQL_1 = @"exec dt_integrator.prInsLayerUsingIntContext(p_stSourceLayerId      => :pSourceLayerId:,
                                               p_stDestinationLayerId => :pDestinationLayerId:,
                                               p_stLinkType           => :pLinkType:,
                                               p_biIsInverse          => :pIsInverse:,
                                               p_stTypeFilter         => :pTypeFilter:,
                                               p_stProductFilter      => :pProductFilter:,
                                               p_stVersionFilter      => :pVersionFilter:,
                                               p_inMaskId             => :pMaskId:,
                                               p_inIdLock             => :pLockId:,
                                               p_inRowCount           => :pRows:);";
            // The three filters and the lock id go through DbNull(); the layer ids, link type,
            // inverse flag and mask id are bound as given. pRows is declared with
            // ParameterDirection.Output and DbType.Int32 and carries no input value.
            var parameters = new QueryParameters {
                { "pSourceLayerId", DbType.String, pSourceLayerId },
                { "pDestinationLayerId", DbType.String, pDestinationLayerId },
                { "pLinkType", DbType.String, pLinkType },
                { "pIsInverse", DbType.Boolean, pIsInverse },
                { "pTypeFilter", DbType.String, pTypeFilter.DbNull() },
                { "pProductFilter", DbType.String, pProductFilter.DbNull() },
                { "pVersionFilter", DbType.String, pVersionFilter.DbNull() },
                { "pMaskId", DbType.Int32, pMaskId },
                { "pLockId", DbType.Int32, pLockId.DbNull() },
                { "pRows", ParameterDirection.Output, DbType.Int32 }
            };

            // pRows is read from the command result after the call and converted with
            // GetOutputParameter<int>; if ExecuteCommand throws, the method exits without
            // assigning the out parameter.
            var result = db.ExecuteCommand(nameof(PROC_InsLayerUsingIntContext), MSSQL_1, PGSQL_1, parameters);
            pRows = result.GetOutputParameter<int>("pRows");
        }

        /// <summary>
        /// Creates an empty table of layer links with their versions and families; inIdLink is the
        /// primary key, so a second row for the same link is rejected.
        /// </summary>
        public static void PROC_CreateTableLayerVersionsAndFamilies(this DbSession db) {
            const string MSSQL_1 = @"if object_id('TempDb..#layerVersionsAndFamilies') is not null drop table #layerVersionsAndFamilies
  create table #layerVersionsAndFamilies
  (
    inIdLink          integer not null primary key,
    inIdVersion       integer not null,
    inIdParent        integer not null,
    inIdType          integer not null,
    stProduct         nvarchar(255) not null,
    inMinQuantity     float,
    inMaxQuantity     float,
    inIdMeasure       integer,
    inIdUnit          integer,
    inIdMain          integer not null,
    isLinkInContext   tinyint not null,
    isVersionPassed   tinyint not null,
    inIdLinkedVersion integer not null
  )";
            // On PostgreSQL, measure and unit are the varchar(255) columns stIdMeasure and
            // stIdUnit rather than the integer inIdMeasure and inIdUnit used on SQL Server; the
            // flags are integer rather than tinyint, and stProduct is varchar rather than
            // nvarchar.
            const string PGSQL_1 = @"drop table if exists tmpLayerVersionsAndFamilies;
  create temporary table tmpLayerVersionsAndFamilies
  (
    inIdLink          integer not null primary key,
    inIdVersion       integer not null,
    inIdParent        integer not null,
    inIdType          integer not null,
    stProduct         varchar(255) not null,
    inMinQuantity     float,
    inMaxQuantity     float,
    stIdMeasure       varchar(255),
    stIdUnit          varchar(255),
    inIdMain          integer not null,
    isLinkInContext   integer not null,
    isVersionPassed   integer not null,
    inIdLinkedVersion integer not null
  )
  on commit preserve rows;";

            var parameters = new QueryParameters();

            db.ExecuteCommand(nameof(PROC_CreateTableLayerVersionsAndFamilies), MSSQL_1, PGSQL_1, parameters);
        }

        /// <summary>
        /// Neither engine's procedure call takes an input here, so an empty QueryParameters is
        /// passed and the executor's result is returned.
        /// </summary>
        public static T PROC_GetLayerLinksWithoutVersions<T>(this DbSession db, Func<IDbQuery<DtoPROC_GetLayerLinksWithoutVersions>, T> executor) {
            const string MSSQL_1 = "exec dbo.prGetLayerLinksWithoutVersions";
            const string PGSQL_1 = "exec dt_integrator.prGetLayerLinksWithoutVersions(cr => :pCr:);";
            var parameters = new QueryParameters();

            var query = db.CreateQuery<DtoPROC_GetLayerLinksWithoutVersions>(nameof(PROC_GetLayerLinksWithoutVersions), MSSQL_1, PGSQL_1, parameters);

            return executor(query);
        }

        /// <summary>
        /// Like the method above, this has no inputs; only the procedure name differs, and both
        /// procedures sit in the dt_integrator schema on PostgreSQL.
        /// </summary>
        public static T PROC_GetIntContextConflicts<T>(this DbSession db, Func<IDbQuery<DtoPROC_GetIntContextConflicts>, T> executor) {
            const string MSSQL_1 = "exec dbo.prGetIntContextConflicts";
            const string PGSQL_1 = "exec dt_integrator.prGetIntContextConflicts(cr => :pCr:);";
            var parameters = new QueryParameters();

            var query = db.CreateQuery<DtoPROC_GetIntContextConflicts>(nameof(PROC_GetIntContextConflicts), MSSQL_1, PGSQL_1, parameters);

            return executor(query);
        }

        /// <summary>
        /// Binds type, product and version strings plus the lock id (through DbNull()); both SQL
        /// texts pass product before type, which is harmless because every argument is named.
        /// </summary>
        public static T PROC_GetBOIndependentVersionAttributesReferences<T>(this DbSession db, string pType, string pProduct, string pVersion, int pLockId, Func<IDbQuery<DtoPROC_GetBOIndependentVersionAttributesReferences>, T> executor) {
            const string MSSQL_1 = @"exec dbo.prGetBOIndependentVersionAttributesReferences @p_stProduct   = :pProduct:,
                                                         @p_stType      = :pType:,
                                                         @p_stVersion   = :pVersion:,
                                                         @p_inIdLock    = :pLockId:";
            const string PGSQL_1 = "exec dt_select.prGetBOIndependentVersionAttributesReferences(p_stProduct => :pProduct:, p_stType => :pType:, p_stVersion => :pVersion:, p_inIdLock => :pLockId:, cr => :pCr:);";
            var parameters = new QueryParameters {
                { "pType", DbType.String, pType },
                { "pProduct", DbType.String, pProduct },
                { "pVersion", DbType.String, pVersion },
                { "pLockId", DbType.Int32, pLockId.DbNull() }
            };

            var query = db.CreateQuery<DtoPROC_GetBOIndependentVersionAttributesReferences>(nameof(PROC_GetBOIndependentVersionAttributesReferences), MSSQL_1, PGSQL_1, parameters);

            return executor(query);
        }

        /// <summary>
        /// Here pLockId is bound directly, without DbNull(), unlike the version-attribute variant
        /// above, and the link id is the only other input.
        /// </summary>
        public static T PROC_GetBOIndependentLinkAttributesReferences<T>(this DbSession db, int pLinkId, int pLockId, Func<IDbQuery<DtoPROC_GetBOIndependentLinkAttributesReferences>, T> executor) {
            const string MSSQL_1 = "exec dbo.prGetBOIndependentLinkAttributesReferences @p_inIdLink = :pLinkId:, @p_inIdLock = :pLockId:";
            const string PGSQL_1 = "exec dt_select.prGetBOIndependentLinkAttributesReferences(p_inIdLink => :pLinkId:, p_inIdLock => :pLockId:, cr => :pCr:);";
            var parameters = new QueryParameters {
                { "pLinkId", DbType.Int32, pLinkId },
                { "pLockId", DbType.Int32, pLockId }
            };

            var query = db.CreateQuery<DtoPROC_GetBOIndependentLinkAttributesReferences>(nameof(PROC_GetBOIndependentLinkAttributesReferences), MSSQL_1, PGSQL_1, parameters);

            return executor(query);
        }



        /// <summary>
        /// Creates an empty table of source and target link-entry ids grouped by inPathNumber;
        /// there is no key, so rows may repeat.
        /// </summary>
        public static void PROC_CreateLastLinkEntriesTable(this DbSession db) {
            const string MSSQL_1 = @"if object_id('TempDb..#LastLinkEntries') is not null drop table #LastLinkEntries
  create table #LastLinkEntries
    (
       inPathNumber        int, 
       inIdLinkEntrySource int, 
       inIdLinkEntryTarget int
    )";
            const string PGSQL_1 = @"drop table if exists tmpLastLinkEntries;
  create temporary table tmpLastLinkEntries
    (
       inPathNumber        int, 
       inIdLinkEntrySource int, 
       inIdLinkEntryTarget int
    )
  on commit preserve rows;";
            var parameters = new QueryParameters();

            db.ExecuteCommand(nameof(PROC_CreateLastLinkEntriesTable), MSSQL_1, PGSQL_1, parameters);
        }

        /// <summary>
        /// Builds the query for prCreateStructuralLinkWithLinkEntries; pLinkEntryTargetId goes
        /// through DbNull() while pLockId is bound directly, and pParentTargetVersionId is sent as
        /// the procedure's p_inIdParent.
        /// </summary>
        public static T PROC_CreateStructuralLinkWithLinkEntries<T>(this DbSession db, int pRootTargetVersionId, int pLinkEntryTargetId, string pLinkTypeNameTarget, int pVersionId, int pParentTargetVersionId, int pLockId, Func<IDbQuery<DtoPROC_CreateStructuralLinkWithLinkEntries>, T> executor) {
            const string MSSQL_1 = @"exec dbo.prCreateStructuralLinkWithLinkEntries @p_inIdVersionRootTarget = :pRootTargetVersionId:,
                                                 @p_inIdLinkEntryTarget   = :pLinkEntryTargetId:,
                                                 @p_stLinkTypeNameTarget  = :pLinkTypeNameTarget:,
                                                 @p_inIdVersion           = :pVersionId:,
                                                 @p_inIdParent            = :pParentTargetVersionId:,
                                                 @p_inIdLock              = :pLockId:";
            const string PGSQL_1 = @"exec dt_linkEntries.prCreateStructuralLinkWithLinkEntries(p_inIdVersionRootTarget => :pRootTargetVersionId:,
                                                            p_inIdLinkEntryTarget   => :pLinkEntryTargetId:,
                                                            p_stLinkTypeNameTarget  => :pLinkTypeNameTarget:,
                                                            p_inIdVersion           => :pVersionId:,
                                                            p_inIdParent            => :pParentTargetVersionId:,
                                                            p_inIdLock              => :pLockId:,
                                                            cr                      => :pCr:);";
            var parameters = new QueryParameters {
                { "pRootTargetVersionId", DbType.Int32, pRootTargetVersionId },
                { "pLinkEntryTargetId", DbType.Int32, pLinkEntryTargetId.DbNull() },
                { "pLinkTypeNameTarget", DbType.String, pLinkTypeNameTarget },
                { "pVersionId", DbType.Int32, pVersionId },
                { "pParentTargetVersionId", DbType.Int32, pParentTargetVersionId },
                { "pLockId", DbType.Int32, pLockId }
            };

            var query = db.CreateQuery<DtoPROC_CreateStructuralLinkWithLinkEntries>(nameof(PROC_CreateStructuralLinkWithLinkEntries), MSSQL_1, PGSQL_1, parameters);

            return executor(query);
        }

        /// <summary>
        /// Restores one deleted version through prRestoreDeletedBOVersion, binding the version id
        /// directly and the lock id through DbNull().
        /// </summary>
        public static void PROC_RestoreDeletedBOVersion(this DbSession db, int pVersionId, int pLockId) {
            const string MSSQL_1 = "exec dbo.prRestoreDeletedBOVersion @p_inIdVersion = :pVersionId:, @p_inIdLock = :pLockId:";
            const string PGSQL_1 = @"exec dt_objects.prRestoreDeletedBOVersion(p_inIdVersion => :pVersionId:,
                                            p_inIdLock => :pLockId:);";
            var parameters = new QueryParameters {
                { "pVersionId", DbType.Int32, pVersionId },
                { "pLockId", DbType.Int32, pLockId.DbNull() }
            };

            db.ExecuteCommand(nameof(PROC_RestoreDeletedBOVersion), MSSQL_1, PGSQL_1, parameters);
        }

        /// <summary>
        /// Builds the dynamic-tree query; link types travel as one string, pUseConfig becomes
        /// p_biUseConf, and only the lock id goes through DbNull().
        /// </summary>
        public static T PROC_GetDynamicTreeThrough<T>(this DbSession db, bool pExactStructure, string pLinkTypes, bool pUseConfig, int pVersionConfId, int pLockId, Func<IDbQuery<DtoPROC_GetDynamicTreeThrough>, T> executor) {
            const string MSSQL_1 = @"exec dbo.prGetDynamicTreeThrough @p_biExactStructure = :pExactStructure:,
                                   @p_stLinkTypes      = :pLinkTypes:,
                                   @p_biUseConf        = :pUseConfig:,
                                   @p_inIdVersionConf  = :pVersionConfId:,
                                   @p_inIdLock         = :pLockId:";
            const string PGSQL_1 = @"exec dt_effectivity.prGetDynamicTreeThrough(p_biExactStructure => :pExactStructure:,
                                              p_stLinkTypes      => :pLinkTypes:,
                                              p_biUseConf        => :pUseConfig:,
                                              p_inIdVersionConf  => :pVersionConfId:,
                                              p_inIdLock         => :pLockId:,
                                              cr                 => :pCr:);";
            var parameters = new QueryParameters {
                { "pExactStructure", DbType.Boolean, pExactStructure },
                { "pLinkTypes", DbType.String, pLinkTypes },
                { "pUseConfig", DbType.Boolean, pUseConfig },
                { "pVersionConfId", DbType.Int32, pVersionConfId },
                { "pLockId", DbType.Int32, pLockId.DbNull() }
            };

            var query = db.CreateQuery<DtoPROC_GetDynamicTreeThrough>(nameof(PROC_GetDynamicTreeThrough), MSSQL_1, PGSQL_1, parameters);

            return executor(query);
        }

        /// <summary>
        /// Creates an empty table of link-entry ids keyed by nothing, tagged with inPathType as its
        /// inline SQL comment describes, plus an inOrder value.
        /// </summary>
        public static void PROC_CreateLinkEntriesPathOnCalcPlacementTable(this DbSession db) {
            const string MSSQL_1 = @"if object_id('TempDb..#LinkEntriesPathOnCalcPlacement') is not null drop table #LinkEntriesPathOnCalcPlacement
  create table #LinkEntriesPathOnCalcPlacement
    (
       inPathType    int, -- 0 - Путь источника, 1 - Путь цели 
       inOrder       int,  
       inIdLinkEntry int 
    )";
            const string PGSQL_1 = @"drop table if exists tmpLinkEntriesPathOnCalcPlacement;
  create temporary table tmpLinkEntriesPathOnCalcPlacement
    (
       inPathType    int, -- 0 - Путь источника, 1 - Путь цели 
       inOrder       int,  
       inIdLinkEntry int      
    )
  on commit preserve rows;";
            var parameters = new QueryParameters();

            db.ExecuteCommand(nameof(PROC_CreateLinkEntriesPathOnCalcPlacementTable), MSSQL_1, PGSQL_1, parameters);
        }

        /// <summary>
        /// Runs the placement-path check with the lock id bound as a plain Int32 and hands the
        /// query to the executor.
        /// </summary>
        public static T PROC_CheckLinkEntriesPathOnCalcPlacement<T>(this DbSession db, int pLockId, Func<IDbQuery<DtoPROC_CheckLinkEntriesPathOnCalcPlacement>, T> executor) {
            const string MSSQL_1 = "exec dbo.prCheckLinkEntriesPathOnCalcPlacement @p_inIdLock = :pLockId:";
            const string PGSQL_1 = "exec dt_linkEntries.prCheckLinkEntriesPathOnCalcPlacement(p_inIdLock => :pLockId:, cr => :pCr:);";
            var parameters = new QueryParameters {
                { "pLockId", DbType.Int32, pLockId }
            };

            var query = db.CreateQuery<DtoPROC_CheckLinkEntriesPathOnCalcPlacement>(nameof(PROC_CheckLinkEntriesPathOnCalcPlacement), MSSQL_1, PGSQL_1, parameters);

            return executor(query);
        }

        /// <summary>
        /// Differs from the other query methods in routing execution through
        /// Auditor.ExecuteQueryWithAudit rather than calling the executor itself; auditOptions
        /// defaults to null and is forwarded as given.
        /// </summary>
        public static T PROC_GetBoVersionsByLocation<T>(this DbSession db, string pObjectLocation, int pLockId, Func<IDbQuery<DtoPROC_GetBoVersionsByLocation>, T> executor, QueryAuditOptions auditOptions = null) {
            const string MSSQL_1   = "exec dbo.prGetBoVersionsByLocation @p_stObjectLocation = :pObjectLocation:, @p_inIdLock = :pLockId:";
            // On PostgreSQL this procedure sits in the md_boservers schema, not one of the dt_
            // schemas used elsewhere in this class.
            const string PGSQL_1   = @"exec md_boservers.prGetBoVersionsByLocation(p_stObjectLocation => :pObjectLocation:,
                                              p_inIdLock         => :pLockId:,
                                              cr                 => :pCr:);";
            var          parameters = new QueryParameters {
                { "pObjectLocation", DbType.String, pObjectLocation },
                { "pLockId", DbType.Int32, pLockId.DbNull() }
            };

            var query = db.CreateQuery<DtoPROC_GetBoVersionsByLocation>(nameof(PROC_GetBoVersionsByLocation), MSSQL_1, PGSQL_1, parameters);
            // The audit mapping receives the raw pLockId, not the DbNull() form that is bound for
            // the query, and passes the column names _VERSION_ID, _TYPE_NAME, _PRODUCT and
            // _VERSION to MapKeyDataSource with EntityAccessType.Read.
            return Auditor.ExecuteQueryWithAudit(db, query, executor, auditOptions, 
                m => m
                    .MapLockId(pLockId)
                    .MapKeyDataSource(EntityAccessType.Read, "_VERSION_ID", "_TYPE_NAME", "_PRODUCT", "_VERSION")
            );
        }


    }
}
