/*
 * Static audit front end: one process-wide XmlLogger kept in _log, opened by OpenLog and released
 * by CloseLog, receives packets tagged by category, and every public logging method funnels into
 * LogPacket, which does nothing while no log is open. Each packet is stamped with
 * CurrentTimeSource or DateTime.Now and the session and operation id of
 * LogOperationContext.Current unless given explicitly. The command and query wrappers snapshot
 * object access around execution and emit one deduplicated ObjectAccessPacket. EventScope
 * subclasses record state at creation and write their packet on Dispose, but only after Confirm.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Welletec.Plm.AppServer.Audit.Model;
using Welletec.Plm.AppServer.Audit.Model.Common;
using Welletec.Plm.AppServer.Audit.Model.Effectivity.ConfigurationObjects;
using Welletec.Plm.AppServer.Audit.Model.Effectivity.Entries;
using Welletec.Plm.AppServer.Audit.Model.SharedObjects;
using Welletec.Plm.AppServer.Audit.Model.WorkFlow;
using Welletec.Plm.AppServer.Common;
using Welletec.Plm.AppServer.MainSystem;
using Welletec.Plm.AppServer.Service;
using Welletec.Plm.Common;
using Welletec.Plm.Common.Extensions;
using Welletec.Plm.Common.Log;
using Welletec.Plm.DbAccess;

namespace Welletec.Plm.AppServer.Audit {
    public static class Auditor {

        /// <summary>
        /// Tags name the audit category; each logging method passes one to LogPacket, and
        /// IsTagEnabled asks the open log whether that category is on. ObjectTag and RightsTag are
        /// shared by several methods below.
        /// </summary>
        public static readonly Tag SessionTag = (Tag)"audit.session";
        public static readonly Tag ObjectTag = (Tag)"audit.object";
        public static readonly Tag CheckoutTag = (Tag)"audit.checkout";
        public static readonly Tag FileTag = (Tag)"audit.file";
        public static readonly Tag RightsTag = (Tag)"audit.rights";
        public static readonly Tag EffectivityTag = (Tag)"audit.effectivity";
        public static readonly Tag EffectivityMetadataTag = (Tag)"audit.md.effectivity";
        public static readonly Tag DataExchangeTag = (Tag)"audit.dataexchange";
        public static readonly Tag UserReplacementTag = (Tag)"audit.replacement";
        public static readonly Tag IntegrationTag = (Tag)"audit.integration_bus";
        public static readonly Tag ChangeVersionTag = (Tag)"audit.changeversion";

        public static bool IsObjectAccessAuditEnabled => IsTagEnabled(ObjectTag);
        public static bool IsSessionAuditEnabled => IsTagEnabled(SessionTag);

        /// <summary>
        /// Returns false while no log is open, so every check built on it is off before OpenLog and
        /// after CloseLog.
        /// </summary>
        public static bool IsTagEnabled(Tag tag) => _log?.IsEnabled(tag) ?? false;

        /// <summary>
        /// Closes any previous logger first, so reopening disposes the old one; if the factory
        /// reports disabled, _log stays null and all auditing becomes a no-op.
        /// </summary>
        public static void OpenLog(IAuditLogFactory logFactory) {
            CloseLog();
            if (logFactory.IsEnabled) _log = logFactory.Create();
        }

        public static void CloseLog() {
            _log?.Dispose();
            _log = null;
        }

        /// <summary>
        /// Also records failed logins: pass successful false with a reason and, where relevant, the
        /// incorrect password value.
        /// </summary>
        public static void StartSession(string database, string user, bool successful = true, string reason = null,
            string incorrectPassword = null) =>
            LogPacket(SessionTag, new SessionStartPacket(database, user) {
                Successful = successful, Reason = reason, IncorrectPassword = incorrectPassword
            });

        public static void EndSession(string database, string user) =>
            LogPacket(SessionTag, new SessionEndPacket(database, user));

        /// <summary>
        /// Uses the given session and operation id instead of reading them from
        /// LogOperationContext.Current.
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
        /// <summary>
        /// Accepts any AuditPacket and files it under RightsTag, unlike the typed overload above,
        /// which takes only a VersionPrivilegesPacket.
        /// </summary>
        public static void ChangeRights(AuditPacket packet) => LogPacket(RightsTag, packet);

        public static void DataExchange(DataExchangePacket packet) => LogPacket(DataExchangeTag, packet);

        public static void DataExchangeEnd(string database, string user, string packageName, string packageGuid) =>
            LogPacket(DataExchangeTag,
                new DataExchangeEndExportPacket(database, user) { PackageName = packageName, Guid = packageGuid });
        public static void ManagementVersion(ChangeVersionPacket packet) => LogPacket(ChangeVersionTag, packet);

        public static void ConfigEffectivity(AuditPacket packet) => LogPacket(EffectivityMetadataTag, packet);
        public static void Effectivity(EffectivityAccessPacket packet) => LogPacket(EffectivityTag, packet);

        public static void UserReplacement(UserReplacementPacket packet) => LogPacket(UserReplacementTag, packet);
        public static void ObjectHistoryAccess(ObjectHistoryAccessPacket packet) => LogPacket(ObjectTag, packet);

        /// <summary>
        /// Filed under IntegrationTag, not ObjectTag, so it follows that tag's on/off state.
        /// </summary>
        public static void DeletedLinksAccess(DeletedLinksAccessPacket packet) => LogPacket(IntegrationTag, packet);


        private static void LogPacket(Tag tag, AuditPacket packet) => LogPacket(tag, packet,
            LogOperationContext.Current.LogSessionId, LogOperationContext.Current.OperationId);

        private static void LogPacket(Tag tag, AuditPacket packet, string session, int operationId) {
            // The clock is read only when a log is open; without CurrentTimeSource the local
            // DateTime.Now is used.
            _log?.LogPacket(CurrentTimeSource?.Invoke() ?? DateTime.Now, session, operationId, tag, packet);
        }

        /// <summary>
        /// Replaceable clock for packet timestamps; null means DateTime.Now.
        /// </summary>
        public static Func<DateTime> CurrentTimeSource { get; set; }

        private static XmlLogger _log;

        /// <summary>
        /// Runs the command plainly when object audit or the options are off; otherwise the
        /// caller's mapper fills a fresh builder, the options' mapping is appended, and the
        /// collector snapshots before and after execution so one packet describes what the command
        /// touched.
        /// </summary>
        public static IDbParameterProvider ExecuteCommandWithAudit(this DbSession db, string scriptName, string sqlText,
            string postgreSqlText, QueryParameters parameters, QueryAuditOptions auditOptions,
            Func<ObjectAccessMappingBuilder, ObjectAccessMappingBuilder> mapper) {
            ObjectAccessCollector collector = null;

            IDbParameterProvider result = null;

            // Null options or an Enabled value that is null or false all count as disabled.
            if (!IsObjectAccessAuditEnabled || !(auditOptions?.Enabled == true)) {
                result = db.ExecuteCommand(scriptName, sqlText, postgreSqlText, parameters);
            }
            else {
                var mappingBuilder = mapper(new ObjectAccessMappingBuilder()).AddMapping(auditOptions.Mapping);
                collector = new ObjectAccessCollector(mappingBuilder.Mappings);

                try {
                    collector.CollectBeforeExecution(db);
                    try {
                        result = db.ExecuteCommand(scriptName, sqlText, postgreSqlText, parameters);
                    }
                    finally {
                        // Inner finally takes the after-snapshot even when the command throws,
                        // before the outer catch records the failure.
                        collector.CollectAfterExecution(db);
                    }
                }
                catch (Exception ex) {
                    // The failure is set before rethrowing so the packet built in the outer
                    // finally reports it; throw; keeps the original stack.
                    collector.SetFailure(ex.Message);
                    throw;
                }
                finally {
                    // Written on success and on failure alike, but skipped when nothing was
                    // collected; Distinct with ObjectAccessComparer drops repeated accesses to the
                    // same version.
                    if (collector.AccessList.Count > 0) ObjectAccess(new ObjectAccessPacket(db.DatabaseName, db.UserCredential.Username) {
                        LockId = mappingBuilder.LockId, Objects = collector.AccessList.Distinct(ObjectAccessComparer.Default).ToArray()
                    });
                }
            }
            return result;
        }
        /// <summary>
        /// Two accesses are equal when the access type and all four version fields match. For
        /// example, two reads of version Id 42 with identical Type, Product and Version collapse
        /// into one entry, while a read and a write of it stay separate.
        /// </summary>
        private class ObjectAccessComparer : IEqualityComparer<ObjectAccess> {
            public static ObjectAccessComparer Default { get; } = new ObjectAccessComparer();

            public bool Equals(ObjectAccess x, ObjectAccess y) {
                return x.Access == y.Access && x.Version.Id == y.Version.Id && x.Version.Type == y.Version.Type &&
                       x.Version.Product == y.Version.Product && x.Version.Version == y.Version.Version;
            }

            /// <summary>
            /// Hashes only Access and Id; equal items always share these, so results stay
            /// consistent, and items differing only in Type, Product or Version just land in the
            /// same bucket.
            /// </summary>
            public int GetHashCode(ObjectAccess x) => (x.Access, x.Version.Id).GetHashCode();
        }

        /// <summary>
        /// Same flow as ExecuteCommandWithAudit but around a caller-supplied executor. Returning
        /// from inside the try still runs both finally blocks, so the after-snapshot and the packet
        /// follow the executor's return.
        /// </summary>
        public static TResult ExecuteQueryWithAudit<TQuery, TResult>(DbSession db, TQuery query,
            Func<TQuery, TResult> executor, QueryAuditOptions auditOptions,
            Func<ObjectAccessMappingBuilder, ObjectAccessMappingBuilder> mapper)
            where TQuery : IDbQuery {
            if (!IsObjectAccessAuditEnabled || !(auditOptions?.Enabled == true)) {
                return executor(query);
            }

            var mappingBuilder = mapper(new ObjectAccessMappingBuilder()).AddMapping(auditOptions.Mapping);
            var collector = new ObjectAccessCollector(mappingBuilder.Mappings);

            try {
                // Subscribed before execution so rows fetched by the query reach the collector
                // when fetching completes; only done when the collector asks for data source
                // access.
                if (collector.NeedCollectDataSource)
                    query.FetchingCompleted += collector.CollectDataReader;

                collector.CollectBeforeExecution(db);
                try {
                    return executor(query);
                }
                finally {
                    collector.CollectAfterExecution(db);
                }
            }
            catch (Exception ex) {
                collector.SetFailure(ex.Message);
                throw;
            }
            finally {
                if (collector.AccessList.Count > 0) ObjectAccess(new ObjectAccessPacket(db.DatabaseName, db.UserCredential.Username) {
                    LockId = mappingBuilder.LockId, Objects = collector.AccessList.Distinct(ObjectAccessComparer.Default).ToArray()
                });
            }
        }

        public static VersionSpecification ResolveVersion(DbSession db, int versionId) {
            // When no row comes back, the spec still carries versionId, but Type, Product and
            // Version are null.
            var result = db.DA_GetTypeProductVersion(versionId, Result.SingleOrDefault);
            return new VersionSpecification {
                Id = versionId, Type = result?._TYPE, Product = result?._PRODUCT, Version = result?._VERSION
            };
        }

        public static VersionSpecification[] ResolveVersions(DbSession db, IEnumerable<int> ids) {
            // Reuses the sequence if it is already an int array, otherwise copies it once; ids go
            // to the procedure as a big-endian conversion, and one spec is built per returned row,
            // in returned order.
            return db.PROC_GetObjectsAudit(ConvertEx.ToBigEndian(ids as int[] ?? ids.ToArray()), Result.List)
                .ToArray(x => new VersionSpecification {
                    Id = x._ID_VERSION, Type = x._TYPE, Product = x._PRODUCT, Version = x._VERSION
                });
        }

        public static void AuditVersion(DbSession db, int versionId, EntityAccessType access, int? lockId,
            string failureReason = null) {
            // Checks only the global object tag, not any query options; a versionId of zero is
            // never audited.
            if (!IsObjectAccessAuditEnabled || versionId == 0) return;

            // Success is derived solely from failureReason: any non-null reason marks the access
            // failed.
            var objectAccess = new ObjectAccess {
                Access = access,
                Version = new VersionSpecification { Id = versionId },
                FailureReason = failureReason,
                Successful = failureReason == null
            };
            // The packet below holds this same objectAccess instance, so whatever SpecifyVersions
            // sets on it is what gets logged.
            ObjectAccessCollector.SpecifyVersions(db, new List<ObjectAccess> { objectAccess });

            var packet = new ObjectAccessPacket(db.DatabaseName, db.UserCredential.Username) {
                Objects = [objectAccess], LockId = lockId
            };
            ObjectAccess(packet);
        }

        /// <summary>
        /// Factories for effectivity scopes; the initializer sets Session and Object before
        /// OnCreate runs, so subclasses can use them when capturing initial state.
        /// </summary>
        internal static class EffectivityEvents {
            public static PropertyUpdatePacket.Scope ConfigurationUpdate(DbSession db, ClientSession session,
                VersionSpecification configurationObject) {

                // A null configuration object throws here, before any scope exists.
                ArgumentNullException.ThrowIfNull(configurationObject);
                return EventScope.Create<PropertyUpdatePacket.Scope>(db, EffectivityTag, scope => {
                    scope.Session = session;
                    scope.Object = configurationObject;
                });
            }

            public static ParameterUpdatePacket.Scope QuickParametersUpdate(DbSession db, ClientSession session,
                VersionSpecification configurationObject) {

                ArgumentNullException.ThrowIfNull(configurationObject);
                return EventScope.Create<ParameterUpdatePacket.Scope>(db, EffectivityTag, scope => {
                    scope.Session = session;
                    scope.Object = configurationObject;
                });
            }

            public static LinkUpdatePacket.Scope FixedLinksUpdate(DbSession db, ClientSession session,
                VersionSpecification configurationObject) {

                ArgumentNullException.ThrowIfNull(configurationObject);
                return EventScope.Create<LinkUpdatePacket.Scope>(db, EffectivityTag, scope => {
                    scope.Session = session;
                    scope.Object = configurationObject;
                });
            }

            public static ModificationPacket.LinkScope ModifyEntries(DbSession db, ClientSession session,
                IEnumerable<LinkId> links) {

                return EventScope.Create<ModificationPacket.LinkScope>(db, EffectivityTag, scope => {
                    scope.Session = session;
                    // ToHashSet enumerates links once at creation and drops duplicates; a null
                    // sequence throws ArgumentNullException from inside the initializer.
                    scope.Links = links.ToHashSet();
                });
            }

            public static ModificationPacket.EntryScope ModifyEntries(DbSession db, ClientSession session,
                IEnumerable<LinkEntryId> entries) {

                return EventScope.Create<ModificationPacket.EntryScope>(db, EffectivityTag, scope => {
                    scope.Session = session;
                    scope.Entries = entries.ToHashSet();
                });
            }

            public static AttributeModificationPacket.Scope ModifyEntries(DbSession db, ClientSession session,
                IEnumerable<AttributeKey> attributes) {

                return EventScope.Create<AttributeModificationPacket.Scope>(db, EffectivityTag, scope => {
                    scope.Session = session;
                    scope.Attributes = attributes.ToHashSet();
                });
            }
        }

        /// <summary>
        /// Workflow scopes, all filed under RightsTag and created without an initializer, so
        /// callers fill scope fields after Create returns.
        /// </summary>
        internal static class WorkFlow {
            internal static MainObjectChangePacket.Scope AssignMainObject(DbSession db)
                => EventScope.Create<MainObjectChangePacket.Scope>(db, RightsTag);
            internal static ProcessStateChangePacket.Scope SetProcessState(DbSession db)
                => EventScope.Create<ProcessStateChangePacket.Scope>(db, RightsTag);
            internal static StageStateChangePacket.Scope SetStageState(DbSession db)
                => EventScope.Create<StageStateChangePacket.Scope>(db, RightsTag);
            internal static StageAccessRevocationPacket.Scope RevokeStageAccess(DbSession db)
                => EventScope.Create<StageAccessRevocationPacket.Scope>(db, RightsTag);
            internal static ProcessAttachmentsChangePacket.Scope ModifyProcessAttachments(DbSession db)
                => EventScope.Create<ProcessAttachmentsChangePacket.Scope>(db, RightsTag);
            internal static StageAttachmentsChangePacket.Scope ModifyStageAttachments(DbSession db)
                => EventScope.Create<StageAttachmentsChangePacket.Scope>(db, RightsTag);
            internal static StageExecutorChangePacket.Scope ModifyStageExecutor(DbSession db)
                => EventScope.Create<StageExecutorChangePacket.Scope>(db, RightsTag);
            internal static ProcessRemovalPacket.Scope DeleteProcess(DbSession db)
                => EventScope.Create<ProcessRemovalPacket.Scope>(db, RightsTag);
            internal static StageRemovalPacket.Scope DeleteStage(DbSession db)
                => EventScope.Create<StageRemovalPacket.Scope>(db, RightsTag);
        }

        internal static ChangeSubjectsPacket.Scope DetachFromSSO(DbSession db, MetaCacheSystem metadataCache) {
            // The metadata cache is set on the scope before OnCreate and initial state resolution
            // run.
            return EventScope.Create<ChangeSubjectsPacket.Scope>(
                db, RightsTag, scope => scope.Cache = metadataCache);
        }

        /// <summary>
        /// Lifecycle: Create builds the scope, runs the initializer and OnCreate, then resolves
        /// initial state if the tag is on or cancels otherwise. The caller makes its change, calls
        /// Confirm, and disposes; Dispose resolves the modified state and logs. Without Confirm, or
        /// after Cancel, nothing is written.
        /// </summary>
        internal abstract class EventScope : IDisposable {
            /// <summary>
            /// False until Confirm; Cancel resets it.
            /// </summary>
            private bool _enabled;

            protected abstract void OnCreate();
            protected abstract void OnCancel();
            protected abstract void ResolveInitialState();
            protected abstract void ResolveModifiedState();
            protected abstract AuditPacket GetEvent();

            protected Tag Tag { get; private init; }

            protected DbSession Database { get; private init; }

            public void Confirm() {
                // The tag is checked again here, so a scope stays silent if its tag is off when
                // the change is confirmed.
                if (IsTagEnabled(Tag)) _enabled = true;
            }

            public void Cancel() {
                _enabled = false;
                // OnCancel runs on every call, including the automatic one from Create when the
                // tag is off.
                OnCancel();
            }

            public void Dispose() {
                // _enabled is read again before logging, so a Cancel triggered while resolving
                // modified state suppresses the packet.
                if (_enabled) ResolveModifiedState();
                if (_enabled) LogPacket(Tag, GetEvent());
            }

            /// <summary>
            /// The new() constraint lets Create set the private init-only Database and Tag in the
            /// object initializer, before any subclass hook can read them.
            /// </summary>
            internal static T Create<T>(DbSession db, Tag tag, Action<T> initializer = null) where T : EventScope, new() {
                var scope = new T {
                    Database = db,
                    Tag = tag
                };

                initializer?.Invoke(scope);

                scope.OnCreate();
                // With the tag off, initial state is never resolved and Cancel both clears
                // _enabled and calls OnCancel; the scope is still returned so callers can dispose
                // it uniformly.
                if (IsTagEnabled(scope.Tag)) scope.ResolveInitialState();
                else scope.Cancel();

                return scope;
            }
        }
    }
}
