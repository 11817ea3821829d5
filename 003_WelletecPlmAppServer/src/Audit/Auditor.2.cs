/*
 * Routes audit packets to one static XmlLogger under named tags, and nothing is written until
 * OpenLog installs a logger whose tags are enabled. The command and query wrappers collect the
 * objects touched before and after database execution. They then log one deduplicated
 * ObjectAccessPacket, even when execution throws. EventScope captures state at creation and again
 * at disposal for workflow and rights changes, and emits a packet only after Confirm. Timestamps
 * come from CurrentTimeSource when it is set, otherwise from local time.
 */
namespace Welletec.Plm.AppServer.Audit
{
    using Welletec.Plm.AppServer.Audit.Model;
    using Welletec.Plm.AppServer.Audit.Model.Common;
    using Welletec.Plm.AppServer.Audit.Model.WorkFlow;
    using Welletec.Plm.AppServer.Common;
    using Welletec.Plm.AppServer.MainSystem;
    using Welletec.Plm.Common.Extensions;
    using Welletec.Plm.Common.Log;
    using Welletec.Plm.DbAccess;
    using System;
    using System.Collections.Generic;
    using System.Linq;

    public static partial class Auditor
    {
        /// <summary>
        /// Each packet is logged under one of these tags, and the logger decides per tag whether it
        /// is written, so several packet kinds that share ObjectTag or RightsTag are switched on
        /// and off together.
        /// </summary>
        public static readonly Tag SessionTag = "audit.session";
        public static readonly Tag ObjectTag = "audit.object";
        public static readonly Tag CheckoutTag = "audit.checkout";
        public static readonly Tag FileTag = "audit.file";
        public static readonly Tag RightsTag = "audit.rights";
        public static readonly Tag EffectivityTag = "audit.effectivity";
        public static readonly Tag EffectivityMetadataTag = "audit.md.effectivity";
        public static readonly Tag DataExchangeTag = "audit.dataexchange";
        public static readonly Tag UserReplacementTag = "audit.replacement";
        public static readonly Tag IntegrationTag = "audit.integration_bus";
        public static readonly Tag ChangeVersionTag = "audit.changeversion";

        /// <summary>
        /// Null while no log is open; IsTagEnabled then reports false and every LogPacket call does
        /// nothing.
        /// </summary>
        private static XmlLogger? _log;
        

        public static bool IsObjectAccessAuditEnabled => IsTagEnabled(ObjectTag);

        public static bool IsSessionAuditEnabled => IsTagEnabled(SessionTag);

        public static bool IsTagEnabled(Tag tag) => _log?.IsEnabled(tag) == true;

        /// <summary>
        /// Any previous logger is disposed first so reopening never leaves two loggers, and a
        /// disabled factory leaves the log closed.
        /// </summary>
        public static void OpenLog(IAuditLogFactory logFactory)
        {
            CloseLog();
            if (logFactory.IsEnabled)
                _log = logFactory.Create();
        }

        public static void CloseLog()
        {
            _log?.Dispose();
            _log = null;
        }

        public static void StartSession(string database, string user,
            bool successful = true, string reason = null, string incorrectPassword = null)
        {
            LogPacket(SessionTag, new SessionStartPacket(database, user) {
                Successful = successful,
                Reason = reason,
                IncorrectPassword = incorrectPassword
            });
        }

        public static void EndSession(string database, string user) =>
            LogPacket(SessionTag, new SessionEndPacket(database, user));

        /// <summary>
        /// Takes the session id and operation id explicitly instead of reading them from the
        /// current operation context.
        /// </summary>
        public static void EndSession(string database, string user, string session, int operationId) =>
            LogPacket(SessionTag, new SessionEndPacket(database, user), session, operationId);

        public static void ObjectAccess(ObjectAccessPacket packet) => LogPacket(ObjectTag, packet);

        public static void LinkAccess(LinkAccessPacket packet) => LogPacket(ObjectTag, packet);

        public static void OccurrenceAccess(OccurrenceAccessPacket packet) => LogPacket(ObjectTag, packet);

        public static void AbsLinkAccess(AbsLinkPacket packet) => LogPacket(ObjectTag, packet);

        public static void StructureAccess(StructureAccessPacket packet) => LogPacket(ObjectTag, packet);

        public static void CreateCheckout(CreateCheckoutPacket packet) => LogPacket(CheckoutTag, packet);

        public static void CheckIn(SaveCheckoutPacket packet) => LogPacket(CheckoutTag, packet);

        public static void CancelCheckout(CancelCheckoutPacket packet) => LogPacket(CheckoutTag, packet);

        public static void FileAccess(FileAccessPacket packet) => LogPacket(FileTag, packet);

        public static void ChangeRights(VersionPrivilegesPacket packet) => LogPacket(RightsTag, packet);

        public static void ChangeRights(AuditPacket packet) => LogPacket(RightsTag, packet);

        public static void DataExchange(DataExchangePacket packet) => LogPacket(DataExchangeTag, packet);

        public static void DataExchangeEnd(string database, string user, string packageName, string packageGuid) =>
            LogPacket(DataExchangeTag, new DataExchangeEndExportPacket(database, user) { PackageName = packageName, Guid = packageGuid });

        public static void ManagementVersion(ChangeVersionPacket packet) => LogPacket(ChangeVersionTag, packet);

        public static void ConfigEffectivity(AuditPacket packet) => LogPacket(EffectivityMetadataTag, packet);

        public static void Effectivity(EffectivityAccessPacket packet) => LogPacket(EffectivityTag, packet);

        public static void UserReplacement(UserReplacementPacket packet) => LogPacket(UserReplacementTag, packet);

        public static void ObjectHistoryAccess(ObjectHistoryAccessPacket packet) => LogPacket(ObjectTag, packet);

        public static void DeletedLinksAccess(DeletedLinksAccessPacket packet) => LogPacket(IntegrationTag, packet);

        /// <summary>
        /// Dereferences LogOperationContext.Current even when no log is open, so callers need a
        /// current operation context.
        /// </summary>
        private static void LogPacket(Tag tag, AuditPacket packet) =>
            LogPacket(tag, packet, LogOperationContext.Current.LogSessionId, LogOperationContext.Current.OperationId);

        private static void LogPacket(Tag tag, AuditPacket packet, string session, int operationId) => _log?.LogPacket(CurrentTimeSource?.Invoke() ?? DateTime.Now, session, operationId, tag, packet);

        public static Func<DateTime> CurrentTimeSource { get; set; } = null;

        /// <summary>
        /// Equality compares the access kind and all four version fields, while the hash uses only
        /// the access kind and id; equal items always share those two, so Distinct stays correct.
        /// </summary>
        private class ObjectAccessComparer : IEqualityComparer<ObjectAccess>
        {
            public static ObjectAccessComparer Default { get; } = new ObjectAccessComparer();

            public bool Equals(ObjectAccess x, ObjectAccess y)
            {
                return x.Access == y.Access &&
                    x.Version.Id == y.Version.Id && x.Version.Type == y.Version.Type &&
                    x.Version.Product == y.Version.Product && x.Version.Version == y.Version.Version;
            }

            public int GetHashCode(ObjectAccess x)
            {
                return (x.Access, x.Version.Id).GetHashCode();
            }
        }

        /// <summary>
        /// Returns false so the exception filter records the message without catching anything and
        /// the exception rethrows with its original stack. The filter runs before the inner finally
        /// blocks, so the failure is set before CollectAfterExecution runs.
        /// </summary>
        private static bool RecordFailure(ObjectAccessCollector collector, Exception e)
        {
            collector.SetFailure(e.Message);
            return false;
        }

        public static IDbParameterProvider ExecuteCommandWithAudit(this DbSession db,
            string scriptName, string sqlText, string postgreSqlText, QueryParameters parameters,
            QueryAuditOptions auditOptions, Func<ObjectAccessMappingBuilder, ObjectAccessMappingBuilder> mapper)
        {
            IDbParameterProvider returnValue = null;
            // With object access auditing off, or with options null or not enabled, the command
            // runs with no collection at all.
            if (!IsObjectAccessAuditEnabled || (auditOptions is not { Enabled: true }))
                returnValue = db.ExecuteCommand(scriptName, sqlText, postgreSqlText, parameters);
            else
            {
                // The caller's mapper adds its mappings first, then the mapping from the audit
                // options is appended; LockId is taken from the same builder.
                var metadataMapper = mapper(new ObjectAccessMappingBuilder()).AddMapping(auditOptions.Mapping);
                var collector = new ObjectAccessCollector(metadataMapper.Mappings);
                try
                {
                    collector.CollectBeforeExecution(db);
                    try
                    {
                        returnValue = db.ExecuteCommand(scriptName, sqlText, postgreSqlText, parameters);
                    }
                    finally
                    {
                        // After-state is collected even when the command throws, so partial
                        // effects are still recorded.
                        collector.CollectAfterExecution(db);
                    }
                }
                catch (Exception e) when (RecordFailure(collector, e)) { throw; }
                finally
                {
                    // Logged from finally, so failed commands are audited too, but only when at
                    // least one access was collected; duplicates are removed with
                    // ObjectAccessComparer.
                    if (collector.AccessList.Count > 0)
                        ObjectAccess(new ObjectAccessPacket(db.DatabaseName, db.UserCredential.Username) {
                            LockId = metadataMapper.LockId,
                            Objects = collector.AccessList.Distinct(ObjectAccessComparer.Default).ToArray()
                        });
                }
            }
            return returnValue;
        }

        /// <summary>
        /// Same flow as ExecuteCommandWithAudit, except that when the collector needs the data
        /// source it subscribes to FetchingCompleted so rows fetched by the query are recorded. The
        /// return from inside try still runs both finally blocks before the caller gets the result.
        /// </summary>
        public static TResult ExecuteQueryWithAudit<TQuery, TResult>(this DbSession db, TQuery query, Func<TQuery, TResult> executor,
            QueryAuditOptions auditOptions, Func<ObjectAccessMappingBuilder, ObjectAccessMappingBuilder> mapper)
            where TQuery: IDbQuery
        {
            if (!IsObjectAccessAuditEnabled || (auditOptions is not { Enabled: true }))
                return executor(query);
            var metadataMapper = mapper(new ObjectAccessMappingBuilder()).AddMapping(auditOptions.Mapping);
            var collector = new ObjectAccessCollector(metadataMapper.Mappings);
            try
            {
                if (collector.NeedCollectDataSource)
                    query.FetchingCompleted += collector.CollectDataReader;
                collector.CollectBeforeExecution(db);
                try
                {
                    return executor(query);
                }
                finally
                {
                    collector.CollectAfterExecution(db);
                }
            }
            catch (Exception e) when (RecordFailure(collector, e)) { throw; }
            finally
            {
                if (collector.AccessList.Count > 0)
                    ObjectAccess(new ObjectAccessPacket(db.DatabaseName, db.UserCredential.Username) {
                        LockId = metadataMapper.LockId,
                        Objects = collector.AccessList.Distinct(ObjectAccessComparer.Default).ToArray()
                    });
            }
        }

        public static VersionSpecification ResolveVersion(DbSession db, int versionId)
        {
            // SingleOrDefault means a missing version gives null, and the result then keeps the id
            // with Type, Product and Version all null.
            var version = DbLoodsmanSession.DA_GetTypeProductVersion<DtoDA_GetTypeProductVersion>(
                db, versionId, Result.SingleOrDefault<DtoDA_GetTypeProductVersion>);
            return new VersionSpecification() { Id = versionId, Type = version?._TYPE, Product = version?._PRODUCT, Version = version?._VERSION };
        }

        public static VersionSpecification[] ResolveVersions(DbSession db, IEnumerable<int> ids)
        {
            // An existing int array is reused, any other sequence is copied to one, and the ids
            // are then encoded big-endian for the procedure call.
            return DbLoodsmanSession.PROC_GetObjectsAudit(db, ConvertEx.ToBigEndian(ids as int[] ?? ids.ToArray()),
                Result.List<DtoPROC_GetObjectsAudit>).ToArray(x =>
                new VersionSpecification() { Id = x._ID_VERSION, Type = x._TYPE, Product = x._PRODUCT, Version = x._VERSION });
        }

        public static void AuditVersion(DbSession db, int versionId, EntityAccessType access, int? lockId, string? failureReason = null)
        {
            // Id 0 is never audited. Successful is true exactly when no failure reason is given.
            if (!IsObjectAccessAuditEnabled || versionId is 0)
                return;
            var objectAccess = new ObjectAccess() {
                Access = access,
                Version = new VersionSpecification(versionId, null, null, null),
                FailureReason = failureReason,
                Successful = failureReason is null,
            };

            // Version details are resolved on the access object before the packet is built, so the
            // packet carries whatever SpecifyVersions set.
            ObjectAccessCollector.SpecifyVersions(db, new List<ObjectAccess> { objectAccess });

            ObjectAccess(new ObjectAccessPacket(db.DatabaseName, db.UserCredential.Username) {
                Objects = new[] { objectAccess },
                LockId = lockId
            });
        }

        /// <summary>
        /// Lifecycle is Create, then the audited change, then Confirm, then Dispose. A scope that
        /// is never confirmed, or is cancelled, logs nothing.
        /// </summary>
        internal abstract class EventScope : IDisposable
        {
            bool _enabled = false;

            protected Tag Tag { get; private init; }

            protected DbSession Database { get; private init; }

            /// <summary>
            /// The initializer runs before OnCreate, so values it sets, such as the cache for
            /// DetachFromSSO, are available there. Initial state is read only when the tag is
            /// enabled, otherwise the scope is cancelled at once.
            /// </summary>
            internal static T Create<T>(DbSession db, Tag tag, Action<T>? initializer = null) where T: EventScope, new()
            {
                var scope = new T { Database = db, Tag = tag };
                initializer?.Invoke(scope);
                scope.OnCreate();
                if (IsTagEnabled(scope.Tag))
                    scope.ResolveInitialState();
                else
                    scope.Cancel();
                return scope;
            }

            protected abstract void OnCreate();

            public void Confirm()
            {
                // Enabling is checked again at confirm time, so a tag turned off in the meantime
                // suppresses the packet.
                if (IsTagEnabled(Tag))
                    _enabled = true;
            }

            public void Cancel()
            {
                _enabled = false;
                OnCancel();
            }

            protected abstract void OnCancel();

            protected abstract void ResolveInitialState();

            protected abstract void ResolveModifiedState();

            protected abstract AuditPacket GetEvent();

            /// <summary>
            /// _enabled is tested a second time because ResolveModifiedState can call Cancel and
            /// suppress logging.
            /// </summary>
            public void Dispose()
            {
                if (_enabled)
                    ResolveModifiedState();
                if (_enabled)
                    LogPacket(Tag, GetEvent());
            }
        }

        /// <summary>
        /// Every workflow scope logs under RightsTag.
        /// </summary>
        internal static class WorkFlow
        {
            internal static MainObjectChangePacket.Scope AssignMainObject(DbSession db) => EventScope.Create<MainObjectChangePacket.Scope>(db, RightsTag);

            internal static ProcessStateChangePacket.Scope SetProcessState(DbSession db) => EventScope.Create<ProcessStateChangePacket.Scope>(db, RightsTag);

            internal static StageStateChangePacket.Scope SetStageState(DbSession db) => EventScope.Create<StageStateChangePacket.Scope>(db, RightsTag);
            
            internal static StageAccessRevocationPacket.Scope RevokeStageAccess(DbSession db) => EventScope.Create<StageAccessRevocationPacket.Scope>(db, RightsTag);

            internal static ProcessAttachmentsChangePacket.Scope ModifyProcessAttachments(DbSession db) => EventScope.Create<ProcessAttachmentsChangePacket.Scope>(db, RightsTag);

            internal static StageAttachmentsChangePacket.Scope ModifyStageAttachments(DbSession db) => EventScope.Create<StageAttachmentsChangePacket.Scope>(db, RightsTag);

            internal static StageExecutorChangePacket.Scope ModifyStageExecutor(DbSession db) => EventScope.Create<StageExecutorChangePacket.Scope>(db, RightsTag);

            internal static ProcessRemovalPacket.Scope DeleteProcess(DbSession db) => EventScope.Create<ProcessRemovalPacket.Scope>(db, RightsTag);

            internal static StageRemovalPacket.Scope DeleteStage(DbSession db) => EventScope.Create<StageRemovalPacket.Scope>(db, RightsTag);
        }

        internal static ChangeSubjectsPacket.Scope DetachFromSSO(DbSession db, MetaCacheSystem metadataCache) =>
            EventScope.Create<ChangeSubjectsPacket.Scope>(db, RightsTag, x => x.Cache = metadataCache);
    } // class Auditor
}
