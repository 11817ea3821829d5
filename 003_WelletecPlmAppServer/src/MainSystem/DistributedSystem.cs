/*
 * Exposes distributed-system operations: file transfer jobs handed to an injected transfer
 * service, and database work that reads or writes distribution properties, stub flags, version
 * GUIDs, package logs and privileges. Each write follows one path: loosely typed object[] rows are
 * parsed into typed values, a temp table is created and bulk loaded with each row's position, an
 * audit scope is opened over the affected keys, the stored routine runs, and the scope is
 * committed with the result or marked failed before rethrowing. The temp table must exist and be
 * filled before the routine runs, because the routine is given no rows directly. Public methods
 * then turn typed results into a TableResult.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Runtime.CompilerServices;
using Welletec.Plm.AppServer.Audit;
using Welletec.Plm.AppServer.Audit.Model.Common;
using Welletec.Plm.AppServer.Audit.Model.SharedObjects;
using Welletec.Plm.AppServer.Common;
using Welletec.Plm.AppServer.Service;
using Microsoft.AspNetCore.Http;


namespace Welletec.Plm.AppServer.MainSystem
{
    using Welletec.Plm.AppServer.Contracts;
    using Welletec.Plm.AppServer.Core;
    using Welletec.Plm.DbAccess;

    internal class DistributedSystem : ServiceComponentBase, IDistributedContract
    {

        private readonly IFileTransferService _fileTransferService;

        public DistributedSystem(DbSessionProvider dbSessionProvider, IFileTransferService fileTransferService, IHttpContextAccessor httpContextAccessor)
            : base(dbSessionProvider, httpContextAccessor)
        {
            // Failing here stops construction with a null service instead of failing on the first
            // transfer call.
            _fileTransferService = fileTransferService ??
                                   throw new ArgumentNullException(nameof(fileTransferService));
        }

        public void CancelTransferFilesTask(string jobId)
        {
            _fileTransferService.Cancel(jobId);
        }

        public TableResult GetDistributedPropsForObjects(int[] ids)
        {
            // Passing MethodResult as the executor gives the public TableResult shape, while the
            // generic internal form lets other callers choose a different result type.
            return GetDistributedPropsForObjectsInternal<TableResult>(ids, MethodResult);
        }

        internal T GetDistributedPropsForObjectsInternal<T>(int[] ids, Func<IDbQuery<DtoDS_GetDistributedPropsForObjects>, T> executor)
        {
            // Duplicate ids are removed before loading; the query below receives only db and
            // LockId, so it relies on this load having happened first.
            ObjectInfoSystem.LoadIds(db, ids.Distinct(), ObjectInfoSystem.LoadIdsMode.Objects);

            return DbLoodsmanSession.DS_GetDistributedPropsForObjects(db, LockId, executor);
        }

        public string GetStatusTransferFilesTask(string jobId)
        {
            return _fileTransferService.GetJobStatus(jobId);
        }

        public TableResult SetIsOriginAndParticipantForObjects(object[] objectList)
        {
            // Parsing throws an invalid-argument error before any table is touched, so a malformed
            // row leaves the database unchanged.
            var parameters = ParseOriginAndParticipantList(objectList);
            var resultList = SetIsOriginAndParticipantForObjectsInternal(parameters);
            // The boolean flag is converted to Int16 so the serialized table carries 0 or 1
            // instead of a bool.
            return MethodResultSerializer.SerializeList(resultList.Select(x => new
            {
                _ID_VERSION = x._ID_VERSION,
                _TYPE = x._TYPE,
                _PRODUCT = x._PRODUCT,
                _VERSION = x._VERSION,
                _PARTICIPANT = x._PARTICIPANT,
                _IS_ORIGIN = Convert.ToInt16(x._IS_ORIGIN),
                _ERRCODE = x._ERRCODE,
                _ERRMSG = x._ERRMSG,
            }));
        }

        internal List<DtoDS_SetIsOriginAndParticipantForObjects> SetIsOriginAndParticipantForObjectsInternal(IReadOnlyCollection<(VersionFamilyKey versionFamilyKey, SharedObjectProperties sharedObjectProperties)> parameters)
        {
            DbLoodsmanSession.DS_CreateDistrVersionsTable(db);

            // Each row is stored with its zero-based input position in inIndex, so for three
            // parameters the third row gets inIndex 2; the bool IsOriginal is written into an
            // Int32 column.
            db.LoadTable(Index(parameters), "#tmpDistrVersions", "TMPDISTRVERSIONS", m => m
                .Map("stTypeName", x => x.item.versionFamilyKey.Type, DbType.String, allowNulls: false)
                .Map("stKeyAttr", x => x.item.versionFamilyKey.Product, DbType.String, allowNulls: false)
                .Map("biIsOrigin", x => x.item.sharedObjectProperties.IsOriginal, DbType.Int32, allowNulls: false)
                .Map("stParticipant", x => x.item.sharedObjectProperties.Participant, DbType.String, allowNulls: false)
                .Map("inIndex", x => x.index, DbType.Int32, allowNulls: false));

            // The audit scope covers the version family keys of every parameter and is disposed
            // when the method exits, whichever way it exits.
            using var scope = Auditor.SharedObjects.UpdateStatus(db, ClientSession, parameters.Select(x => x.versionFamilyKey));
            try
            {
                var result = DbLoodsmanSession.DS_SetIsOriginAndParticipantForObjects(db, LockId, true, Result.List<DtoDS_SetIsOriginAndParticipantForObjects>);

                // Commit is reached only after the routine returns, so the audit records the
                // result rows rather than the intent.
                scope.Commit(result);

                return result;
            }
            catch (Exception ex)
            {
                // The failure is recorded on the scope and the original exception is rethrown with
                // its stack intact.
                scope.Failure(ex);

                throw;
            }
        }


        public TableResult GetPackageLogByPublication(int publicationId)
        {
            // The _MESSAGE column is named as a long column for the result builder; the package
            // variant below does the same.
            return DbLoodsmanSession.DS_GetPackageLogByPublication<TableResult>(db, publicationId, MethodResultLongColumns("_MESSAGE"));
        }

        public TableResult GetPackageLogByPackage(int packageId)
        {
            return DbLoodsmanSession.DS_GetPackageLogByPackage<TableResult>(db, packageId, MethodResultLongColumns("_MESSAGE"));
        }

        public void SetPackageLog(int status, int operation, int publicationId, int packageId, string messsage, string userName, int syncLogId)
        {
            DbLoodsmanSession.DS_SetPackageLog(db, status, operation, publicationId, packageId, messsage, userName, syncLogId);
        }

        public TableResult SetObjectGuids(int objectType, object[] objectGuids)
        {
            // Only objectType 0 (version GUIDs) is handled; every other value goes to the
            // not-supported error for this method.
            switch (objectType)
            {
                case 0:
                    {
                        var parameters = ParseIdAndGuidList(objectGuids);

                        DbLoodsmanSession.DS_CreateDistrGuidsTable(db);

                        // Item2 is the parsed (id, guid) pair, because Index wraps each entry as
                        // (index, item).
                        db.LoadTable(Index(parameters), "#tmpDistrGuids", "TMPDISTRGUIDS", m => m
                            .Map("inId", x => x.Item2.id, DbType.Int32, allowNulls: false)
                            .Map("stNewGUID", x => x.Item2.guid.ToString(), DbType.String)
                            .Map("inIndex", x => x.index, DbType.Int32, allowNulls: false));

                        // The audit here is keyed by the numeric ids, not by version family keys.
                        using var scope = Auditor.SharedObjects.UpdateStatus(db, ClientSession, parameters.Select(x => x.id));

                        try
                        {
                            var result = DbLoodsmanSession.DS_SetVersionGuids(db, LockId, Result.List<DtoDS_SetVersionGuids>);

                            scope.Commit(result);

                            return MethodResultSerializer.SerializeList(result);
                        }
                        catch (Exception ex)
                        {
                            scope.Failure(ex);
                            throw;
                        }

                    }
                default:
                    return Error.ThrowNotSupportedMode(objectType, nameof(SetObjectGuids));
            }
        }

        public string StartTransferFilesTask(int sourceVersionId, int destinationVersionId, string destinationAddress, string destinationDatabase, string destinationWebLoodsmanSessionId, string destinationLogin, string destinationPassword, string sourceObjectState, string destinationObjectState)
        {
            // All arguments, including the destination credentials and session id, are forwarded
            // unchanged, and the string the service returns is passed back to the caller.
            return _fileTransferService.StartTransfer(sourceVersionId, destinationVersionId, destinationAddress, destinationDatabase, destinationWebLoodsmanSessionId, destinationLogin, destinationPassword, sourceObjectState, destinationObjectState);
        }

        public TableResult SetStubVersions(object[] versionList)
        {
            var parameters = ParseStubVersionsList(versionList);
            var resultList = SetStubVersionsInternal(parameters);
            // As with the origin flags, IsStub is sent as Int16 0 or 1.
            return MethodResultSerializer.SerializeList(resultList.Select(x => new
            {
                _ID_VERSION = x._ID_VERSION,
                _IS_STUB = Convert.ToInt16(x._IS_STUB),
                _ERRCODE = x._ERRCODE,
                _ERRMSG = x._ERRMSG,
            }));
        }

        /// <summary>
        /// One parsed stub row: the version to change and the stub flag to set on it.
        /// </summary>
        internal class SetStubVersionsInfo
        {
            public int VersionId { get; set; }
            public bool IsStub { get; set; }
        }


        internal List<DtoDS_SetStubVersions> SetStubVersionsInternal(IReadOnlyCollection<SetStubVersionsInfo> parameters)
        {
            DbLoodsmanSession.DS_CreateStubVersionsTable(db);

            // The bool IsStub is loaded into an Int32 column together with the row position,
            // following the same temp-table pattern as the origin update.
            db.LoadTable(Index(parameters), "#tmpStubVersions", "TMPDISTRSTUBVERSIONS", m => m
                .Map("inId", x => x.item.VersionId, DbType.Int32, allowNulls: false)
                .Map("biIsStub", x => x.item.IsStub, DbType.Int32, allowNulls: false)
                .Map("inIndex", x => x.index, DbType.Int32, allowNulls: false));

            // Audit keys are the version ids taken from the parsed rows.
            using var scope = Auditor.SharedObjects.UpdateStatus(db, ClientSession, parameters.Select(x => x.VersionId));

            try
            {
                var result = DbLoodsmanSession.DS_SetStubVersions(db, LockId, true, Result.List<DtoDS_SetStubVersions>);

                scope.Commit(result);

                return result;
            }
            catch (Exception ex)
            {
                scope.Failure(ex);

                throw;
            }

        }


        /// <summary>
        /// Lazily pairs each item with its zero-based position; nothing is enumerated until
        /// LoadTable reads it.
        /// </summary>
        private static IEnumerable<(int index, T item)> Index<T>(IEnumerable<T> items) => items.Select((item, index) => (index, item));

        public TableResult GetVersionDistributedPrivileges(int[] versionIds, int[] userIds, int[] roleIds, int mode)
        {
            // Each of the three temp tables is recreated before it is loaded, and duplicate ids
            // are dropped, so repeated values in any input array are sent once.
            DbLoodsmanSession.PROC_ReCreateTableIds(db);
            db.LoadTable(versionIds.Distinct(), "#ids", "tmpids", m => m.Map("id", x => x, DbType.Int32, allowNulls: false));

            DbLoodsmanSession.DS_CreateDistrPrivilegesUsersTable(db);
            db.LoadTable(userIds.Distinct(), "#distrPrivilegesUsers", "tmpDistrPrivilegesUsers", m => m.Map("inIdUser", x => x, DbType.Int32, allowNulls: false));

            DbLoodsmanSession.DS_CreateDistrPrivilegesRolesTable(db);
            db.LoadTable(roleIds.Distinct(), "#distrPrivilegesRoles", "tmpDistrPrivilegesRoles", m => m.Map("inIdRole", x => x, DbType.Int32, allowNulls: false));

            // The privileges routine reads the three tables filled above, so they must be loaded
            // first.
            return DbLoodsmanSession.DS_GetVersionsDistributedPrivileges(db, MethodResult);
        }

        /// <summary>
        /// A null list yields an empty collection. Each item must be an object[] of exactly four
        /// values: type, product, origin flag and participant. For example {"Part", "P-1", 1,
        /// "site"} gives key (Part, P-1) with IsOriginal true, since Convert.ToBoolean(1) is true.
        /// A string "1" would throw a FormatException and surface as an invalid-argument error
        /// naming the caller's argument expression.
        /// </summary>
        internal static IReadOnlyCollection<(VersionFamilyKey versionFamilyKey, SharedObjectProperties sharedObjectProperties)> ParseOriginAndParticipantList(object[] parameters, [CallerArgumentExpression(nameof(parameters))] string parameterName = null)
        {
            if (parameters == null)
            {
                return Array.Empty<(VersionFamilyKey versionFamilyKey, SharedObjectProperties sharedObjectProperties)>();
            }

            var list = new List<(VersionFamilyKey versionFamilyKey, SharedObjectProperties sharedObjectProperties)>();
            // AddRange enumerates the whole query here, so any bad row raises its error during
            // parsing rather than later while the table is loaded.
            list.AddRange(parameters.Select(item =>
            {
                if (item is not object[] values)
                {
                    throw Error.ThrowInvalidArgument(parameterName);
                }

                if (values.Length != 4)
                {
                    throw Error.ThrowInvalidArgument(parameterName);
                }

                try
                {
                    return (
                        new VersionFamilyKey { Type = Convert.ToString(values[0]), Product = Convert.ToString(values[1]) },
                        new SharedObjectProperties { IsOriginal = Convert.ToBoolean(values[2]), Participant = Convert.ToString(values[3]) });
                }
                catch (Exception)
                {
                    // Any conversion error, such as a string that is not "True" or "False", is
                    // replaced by the same invalid-argument error as a wrong shape.
                    throw Error.ThrowInvalidArgument(parameterName);
                }
            }));

            return list.AsReadOnly();
        }

        /// <summary>
        /// Each item must be a two-element object[] of [id, guid]; a null list gives an empty
        /// result.
        /// </summary>
        internal static IReadOnlyCollection<(int id, Guid? guid)> ParseIdAndGuidList(IReadOnlyCollection<object> input, [CallerArgumentExpression(nameof(input))] string parameterName = null)
        {
            if (input == null)
            {
                return Array.Empty<(int id, Guid? guid)>();
            }

            return input.Select(item =>
            {
                if (item is not object[] values)
                {
                    throw Error.ThrowInvalidArgument(parameterName);
                }

                if (values.Length != 2)
                {
                    throw Error.ThrowInvalidArgument(parameterName);
                }

                try
                {
                    var id = Convert.ToInt32(values[0]);
                    // A null second element yields a null GUID; any other value must parse as a
                    // GUID string or the row is rejected.
                    Guid? guid = values[1] == null ? null : Guid.Parse(Convert.ToString(values[1]));
                    return (id, guid);
                }
                catch (Exception)
                {
                    throw Error.ThrowInvalidArgument(parameterName);
                }
            }).ToArray();
        }

        /// <summary>
        /// Each item must be a two-element object[] of [versionId, isStub], for example {5, true}
        /// giving VersionId 5 and IsStub true; a null list gives an empty result.
        /// </summary>
        internal static IReadOnlyCollection<SetStubVersionsInfo> ParseStubVersionsList(IReadOnlyCollection<object> input, [CallerArgumentExpression(nameof(input))] string parameterName = null)
        {
            if (input == null)
            {
                return Array.Empty<SetStubVersionsInfo>();
            }

            var list = new List<SetStubVersionsInfo>();
            list.AddRange(input.Select(item =>
            {
                if (item is not object[] values)
                {
                    throw Error.ThrowInvalidArgument(parameterName);
                }

                if (values.Length != 2)
                {
                    throw Error.ThrowInvalidArgument(parameterName);
                }

                try
                {
                    return new SetStubVersionsInfo
                    {
                        VersionId = Convert.ToInt32(values[0]),
                        IsStub = Convert.ToBoolean(values[1])
                    };
                }
                catch (Exception)
                {
                    // Wrong types and overflowing ids fall into this catch and come out as the
                    // invalid-argument error.
                    throw Error.ThrowInvalidArgument(parameterName);
                }
            }));

            return list.AsReadOnly();
        }
    }
}
