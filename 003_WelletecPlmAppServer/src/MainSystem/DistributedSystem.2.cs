/*
 * Exposes the distributed-system contract by forwarding each call either to the injected file
 * transfer service or to a DS_ routine on DbLoodsmanSession run over the session's db. File
 * transfer jobs are started, polled and cancelled through that service by a string job id. The
 * three bulk setters share one order: create a temporary table on the session, fill it from the
 * caller's rows together with each row's position, then call the routine that reads that table. A
 * row that is not an object[] is caught as InvalidCastException and reported through
 * Error.ThrowInvalidArgument.
 */
using Welletec.Plm.AppServer.Common;
using Welletec.Plm.AppServer.Contracts;
using Welletec.Plm.AppServer.Core;
using Welletec.Plm.AppServer.Service;
using Welletec.Plm.AppServer.WorkFlow;
using Welletec.Plm.Common.Mapping;
using System;
using System.Linq;
using System.Data;

namespace Welletec.Plm.AppServer.MainSystem
{
    /// <doc>Раздел описания классов: продукт. <see cref="Welletec.Plm.AppServer.Contracts.IDistributedContract"/>.</doc>
    internal class DistributedSystem : ServiceComponentBase, IDistributedContract
    {
        /// <summary>
        /// Used only by the start, status and cancel methods; the constructor rejects null, so it
        /// is set for the object's whole life.
        /// </summary>
        private readonly IFileTransferService _fileTransferService;

        /// <doc>Раздел описания конструкторов/деструкторов: контракт IDistributedContract.</doc>
        public DistributedSystem(DbSessionProvider dbSessionProvider, IFileTransferService fileTransferService)
            : base(dbSessionProvider)
        {
            if (fileTransferService is null)
                throw new ArgumentNullException(nameof(fileTransferService));
            _fileTransferService = fileTransferService;
        }

        #region FileTransferRequests

        /// <summary>
        /// The job id goes to the service unchecked, so an unknown or null id is handled however
        /// the service handles it.
        /// </summary>
        public void CancelTransferFilesTask(string jobId)
        {
            _fileTransferService.Cancel(jobId);
        }

        public TableResult GetDistributedPropsForObjects(int[] ids)
        {
            // загружаем объекты с правами
            ObjectInfoSystem.LoadIds(db, ids, ObjectInfoSystem.LoadIdsMode.Objects);
            // The routine is given no ids; it works on what LoadIds has just loaded into the
            // session, so the two calls must stay in this order.
            return DbLoodsmanSession.DS_GetDistributedPropsForObjects(db, LockId, MethodResult);
        }

        public string GetStatusTransferFilesTask(string jobId)
        {
            return _fileTransferService.GetJobStatus(jobId);
        }

        public TableResult SetIsOriginAndParticipantForObjects(object[] objectList)
        {
            // The table is created even when objectList is null, so the routine then runs against
            // an empty table.
            DbLoodsmanSession.DS_CreateDistrVersionsTable(db);

            if (objectList != null)
            {
                try
                {
                    // Each element must be an object[] of at least four items: type name, product,
                    // origin flag, participant. The query is lazy, so a cast failure happens while
                    // LoadTable enumerates it, which is inside this try. For example, {"Doc",
                    // "P1", true, "A"} as the third element gives Index 2.
                    var tmpvers = objectList.Cast<object[]>()
                        .Select((row, i) => new { TypeName = Convert.ToString(row[0]),
                                                  Product = Convert.ToString(row[1]),
                                                  IsOrigin = Convert.ToBoolean(row[2]),
                                                  Participant = Convert.ToString(row[3]),
                                                  Index = i });

                    // The boolean origin flag goes into an Int32 column, so true and false are
                    // stored as numbers.
                    db.LoadTable(tmpvers, "#tmpDistrVersions", "TMPDISTRVERSIONS", m => m
                        .Map(x => x.TypeName, DbType.String, false, false, "stTypeName")
                        .Map(x => x.Product, DbType.String, false, false, "stKeyAttr")
                        .Map(x => x.IsOrigin, DbType.Int32, false, false, "biIsOrigin")
                        .Map(x => x.Participant, DbType.String, false, false, "stParticipant")
                        .Map(x => x.Index, DbType.Int32, false, false, "inIndex"), 
                        true);
                }
                catch (InvalidCastException)
                {
                    Error.ThrowInvalidArgument();
                }
            }

            return DbLoodsmanSession.DS_SetIsOriginAndParticipantForObjects(db, LockId, MethodResult);
        }

        public TableResult GetPackageLogByPublication(int publicationId)
        {
            // The log is returned with its _MESSAGE column passed to MethodResultLongColumns,
            // unlike MethodResult in the other methods.
            return DbLoodsmanSession.DS_GetPackageLogByPublication(db, publicationId, MethodResultLongColumns("_MESSAGE"));
        }

        public TableResult GetPackageLogByPackage(int packageId)
        {
            return DbLoodsmanSession.DS_GetPackageLogByPackage(db, packageId, MethodResultLongColumns("_MESSAGE"));
        }

        /// <summary>
        /// Writes one log entry with the given values unchanged; nothing is returned.
        /// </summary>
        public void SetPackageLog(int status, int operation, int publicationId, int packageId, string messsage, string userName)
        {
            DbLoodsmanSession.DS_SetPackageLog(db, status, operation, publicationId, packageId, messsage, userName);
        }
        #endregion
        
        #region UpdateRequest
        public TableResult SetObjectGuids(int objectType, object[] objectGuids)
        {
            // Only mode 0 is accepted; any other value throws before a table is created or any
            // database call is made.
            if (objectType != 0)
            {
                throw new NotSupportedModeException(objectType, "SetObjectGuids");
            }

            // As with the other setters, the table exists even if objectGuids is null, so
            // DS_SetVersionGuids sees no rows.
            DbLoodsmanSession.DS_CreateDistrGuidsTable(db);

            if (objectGuids != null)
            {
                try
                {
                    // Each row is {id, new GUID text}; for example {15, "…"} as the first element
                    // gives Id 15 and Index 0.
                    var tmpGuids = objectGuids.Cast<object[]>()
                        .Select((row, i) => new
                        {
                            Id = Convert.ToInt32(row[0]),
                            Guid = Convert.ToString(row[1]),
                            Index = i
                        });
                    
                    db.LoadTable(tmpGuids, "#tmpDistrGuids", "TMPDISTRGUIDS", m => m
                        .Map(x => x.Id, DbType.Int32, false, false, "inId")
                        .Map(x => x.Guid, DbType.String, false, false, "stNewGUID")
                        .Map(x => x.Index, DbType.Int32, false, false, "inIndex"),
                        true);
                }
                catch (InvalidCastException)
                {
                    Error.ThrowInvalidArgument();
                }
            }

            return DbLoodsmanSession.DS_SetVersionGuids(db, LockId, MethodResult);
        }                
        #endregion

        #region FileTransfer

        /// <summary>
        /// All nine arguments go to the service in the same order, and its string result is
        /// returned unchanged.
        /// </summary>
        public string StartTransferFilesTask(int sourceVersionId, 
                                             int destinationVersionId, 
                                             string destinationAddress, 
                                             string destinationDatabase, 
                                             string destinationWebLoodsmanSessionId, 
                                             string destinationLogin, 
                                             string destinationPassword,
                                             string sourceObjectState,
                                             string destinationObjectState)
        {
            return _fileTransferService.StartTransfer(sourceVersionId,
                                                      destinationVersionId,
                                                      destinationAddress,
                                                      destinationDatabase,
                                                      destinationWebLoodsmanSessionId,
                                                      destinationLogin,
                                                      destinationPassword,
                                                      sourceObjectState,
                                                      destinationObjectState);
        }

        public TableResult SetStubVersions(object[] versionList)
        {
            DbLoodsmanSession.DS_CreateStubVersionsTable(db);

            if (versionList != null)
            {
                try
                {
                    // Each row is {version id, stub flag}; for example {42, false} as the second
                    // element gives Id 42, IsStub false and Index 1.
                    var tmpvers = versionList.Cast<object[]>()
                        .Select((row, i) => new { 
                            Id = Convert.ToInt32(row[0]), 
                            IsStub = Convert.ToBoolean(row[1]), 
                            Index = i });

                    // The stub flag is stored in an Int32 column, and inIndex keeps each row's
                    // position in versionList.
                    db.LoadTable(tmpvers, "#tmpStubVersions", "TMPDISTRSTUBVERSIONS", m => m
                        .Map(x => x.Id, DbType.Int32, false, false, "inId")
                        .Map(x => x.IsStub, DbType.Int32, false, false, "biIsStub")
                        .Map(x => x.Index, DbType.Int32, false, false, "inIndex"), 
                        true);
                }
                catch (InvalidCastException)
                {
                    Error.ThrowInvalidArgument();
                }
            }
            // Runs whether or not versionList was null, after the table has been created and, if
            // rows were given, filled.
            return DbLoodsmanSession.DS_SetStubVersions(db, LockId, MethodResult);
        }

        #endregion       
    }
}
