/*
 * Records one audited update of shared-object and shared-version properties as an XML audit
 * packet. The nested Scope takes the requested object keys and version ids and reads their
 * properties twice: ResolveInitialState fills the Before maps and ResolveModifiedState fills the
 * After maps. Per-object and per-version errors come from one of three stored-procedure result
 * sets, and a fault comes from a caught exception. GetEvent diffs the two snapshots for the
 * entities resolved in the first read and hands the scope, with those diffs, to a new
 * PropertiesUpdatePacket. WriteBody walks the scope's input lists in order, writing resolved
 * entities that changed or failed and, inside those sections, each unresolved input as Unknown.
 */
namespace Welletec.Plm.AppServer.Audit.Model.SharedObjects;

using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml;
using Welletec.Plm.AppServer.Audit.Model.Common;
using Welletec.Plm.AppServer.Common;
using Welletec.Plm.AppServer.Service;
using Welletec.Plm.Common.Extensions;
using Welletec.Plm.DbAccess;

/// <summary>
/// Most of the packet's state lives in Context. The two change maps hold only entities whose
/// properties differ, so WriteBody also reads Context for the inputs, the resolutions and the
/// errors.
/// </summary>
internal class PropertiesUpdatePacket : AuditPacket
{
    /// <summary>
    /// Supplies inputs, resolution maps, errors and Fault to WriteBody. Its ObjectErrors and
    /// VersionErrors are read without null checks, so a Commit overload must have run on it before
    /// the packet is written.
    /// </summary>
    internal required Scope Context { get; init; }

    /// <summary>
    /// Holds only objects whose properties changed, keyed by the specifications taken from
    /// Context.ResolvedObjects, so lookups with those values depend on VersionFamilySpecification
    /// equality.
    /// </summary>
    public required IReadOnlyDictionary<VersionFamilySpecification, ValueChange<SharedObjectProperties>> ObjectChanges
    {
        get; init;
    }

    public required IReadOnlyDictionary<VersionSpecification, ValueChange<SharedVersionProperties>> VersionChanges
    {
        get; init;
    }

    /// <summary>
    /// The session supplies the database name and user name passed to the base packet. The required
    /// properties still have to be set in an object initializer, as Scope.GetEvent does.
    /// </summary>
    public PropertiesUpdatePacket(ClientSession session)
        : base(session.Database.DatabaseName, session.Username)
    {
    }

    protected override string ElementName => "SharedObjectPropertiesUpdate";

    /// <summary>
    /// A fault contributes only its message as the failure reason, and it does not stop the Objects
    /// and Versions sections from being written.
    /// </summary>
    protected override void WriteBody(XmlWriter w)
    {
        if (this.Context.Fault != null)
        {
            WriteAttribute(w, "successful", false);
            WriteAttribute(w, "failureReason", this.Context.Fault.Message);
        }
        else
        {
            WriteAttribute(w, "successful", true);
        }

        // The section is skipped when nothing changed and nothing failed, even if some inputs were
        // unresolved, so Unknown entries appear only next to a change or an error.
        if (this.ObjectChanges.Any() || this.Context.ObjectErrors.Any())
        {
            w.WriteStartElement("Objects");

            // Iterating the inputs rather than the change map keeps the output in request order,
            // and EmptyIfNull lets a null input list yield nothing.
            foreach (var key in this.Context.InputObjects.EmptyIfNull())
            {
                if (this.Context.ResolvedObjects.TryGetValue(key, out var existing))
                {
                    // Resolved objects with no change and no error are left out. Errors are keyed
                    // by type and product rather than by specification, hence the lookup by
                    // existing.Key.
                    if (this.ObjectChanges.ContainsKey(existing) || this.Context.ObjectErrors.ContainsKey(existing.Key))
                    {
                        this.Write(w, "Object", existing);
                    }
                }
                else
                {
                    // An input key with no matching row in the initial read is written with its
                    // type and product and any errors recorded under that same key.
                    this.Write(w, "Unknown", key);
                }
            }

            w.WriteEndElement();
        }

        if (this.VersionChanges.Any() || this.Context.VersionErrors.Any())
        {
            w.WriteStartElement("Versions");

            foreach (var id in this.Context.InputVersions.EmptyIfNull())
            {
                if (this.Context.ResolvedVersions.TryGetValue(id, out var existing))
                {
                    // Version errors are keyed by the integer version id, while changes are keyed
                    // by the resolved specification.
                    if (this.VersionChanges.ContainsKey(existing) || this.Context.VersionErrors.ContainsKey(existing.Id))
                    {
                        this.Write(w, "Version", existing);
                    }
                }
                else
                {
                    this.Write(w, "Unknown", id);
                }
            }

            w.WriteEndElement();
        }
    }

    /// <summary>
    /// Writes a resolved object with its id, type and product, then its Errors list and, if it
    /// changed, its Properties diff.
    /// </summary>
    private void Write(XmlWriter w, string name, VersionFamilySpecification existing)
    {
        w.WriteStartElement(name);

        WriteAttribute(w, "id", existing.Id);
        WriteAttribute(w, "type", existing.Type);
        WriteAttribute(w, "product", existing.Product);

        if (this.Context.ObjectErrors.TryGetValue(existing.Key, out var errors))
        {
            Write(w, errors);
        }

        if (this.ObjectChanges.TryGetValue(existing, out var objectChange))
        {
            Write(w, "Properties", objectChange);
        }

        w.WriteEndElement();
    }

    private void Write(XmlWriter w, string name, VersionFamilyKey unresolved)
    {
        w.WriteStartElement(name);

        WriteAttribute(w, "type", unresolved.Type);
        WriteAttribute(w, "product", unresolved.Product);

        if (this.Context.ObjectErrors.TryGetValue(unresolved, out var errors))
        {
            Write(w, errors);
        }

        w.WriteEndElement();
    }

    private void Write(XmlWriter w, string name, VersionSpecification existing)
    {
        w.WriteStartElement(name);

        // The owning object's id is found in ResolvedObjects by the version's Family, and the
        // indexer throws KeyNotFoundException if that family was not resolved.
        WriteAttribute(w, "objectId", this.Context.ResolvedObjects[existing.Family].Id);
        WriteVersionSpecification(w, existing);

        if (this.Context.VersionErrors.TryGetValue(existing.Id, out var errors))
        {
            Write(w, errors);
        }

        if (this.VersionChanges.TryGetValue(existing, out var versionChange))
        {
            Write(w, "Properties", versionChange);
        }

        w.WriteEndElement();
    }

    private void Write(XmlWriter w, string name, int unresolvedVersion)
    {
        w.WriteStartElement(name);

        // Only the raw requested version id is known for an unresolved version, so it is the one
        // value passed to WriteObjectId.
        WriteObjectId(w, unresolvedVersion);

        if (this.Context.VersionErrors.TryGetValue(unresolvedVersion, out var errors))
        {
            Write(w, errors);
        }

        w.WriteEndElement();
    }

    /// <summary>
    /// Maps the operation to an element shape inside the element given by name (Properties here).
    /// Add writes only After as Added, Remove writes only Before as Removed, and Modify nests
    /// Before and After under Modified. Any other operation throws NotImplementedException.
    /// </summary>
    private static void Write<T>(XmlWriter w, string name, ValueChange<T> change)
    {
        static void Write(XmlWriter w, string name, T value)
        {
            // A null snapshot throws here, so Add needs After, Remove needs Before, and Modify
            // needs both.
            ArgumentNullException.ThrowIfNull(value, nameof(value));

            switch (value)
            {
                case SharedObjectProperties typed:
                {
                    w.WriteStartElement(name);

                    WriteAttribute(w, "participant", typed.Participant);
                    // IsOriginal is nullable, and .Value throws InvalidOperationException if a
                    // snapshot without it reaches this line.
                    WriteAttribute(w, "original", typed.IsOriginal!.Value);

                    w.WriteEndElement();
                    return;
                }

                case SharedVersionProperties typed:
                {
                    w.WriteStartElement(name);

                    WriteAttribute(w, "identifier", typed.Identifier.ToString());
                    WriteAttribute(w, "stub", typed.IsStub);

                    w.WriteEndElement();
                    return;
                }

                default:
                    // Only the two property types this packet uses are supported; any other T
                    // throws with its type name.
                    throw new NotImplementedException(typeof(T).FullName);
            }
        }

        w.WriteStartElement(name);

        switch (change.Operation)
        {
            case AddRemoveModifyAccessType.Add:
                Write(w, "Added", change.After!);
                break;

            case AddRemoveModifyAccessType.Remove:
                Write(w, "Removed", change.Before!);
                break;

            case AddRemoveModifyAccessType.Modify:
                w.WriteStartElement("Modified");
                Write(w, "Before", change.Before!);
                Write(w, "After", change.After!);
                w.WriteEndElement();
                break;

            default:
                throw new NotImplementedException(change.Operation.ToString());
        }

        w.WriteEndElement();
    }

    /// <summary>
    /// An empty error list writes nothing, so no empty Errors element appears.
    /// </summary>
    private static void Write(XmlWriter w, IReadOnlyCollection<PdmError> errors)
    {
        if (!errors.Any())
        {
            return;
        }

        w.WriteStartElement("Errors");

        foreach (var error in errors)
        {
            Write(w, "Error", error);
        }

        w.WriteEndElement();
    }

    private static void Write(XmlWriter w, string name, PdmError error)
    {
        w.WriteStartElement(name);

        WriteAttribute(w, "code", error.Code);
        WriteAttribute(w, "message", error.Message);

        w.WriteEndElement();
    }

    /// <summary>
    /// Carries one audited update across the EventScope hooks. The caller sets the inputs,
    /// ResolveInitialState fills the resolution maps and Before snapshots, ResolveModifiedState
    /// fills the After snapshots, a Commit overload sets the errors, and GetEvent combines them.
    /// </summary>
    internal sealed class Scope : Auditor.EventScope
    {
        /// <summary>
        /// The null! default means it must be assigned before GetEvent builds the packet from it.
        /// </summary>
        internal ClientSession Session { get; set; } = null!;

        /// <summary>
        /// Requested type and product pairs. This may be empty when only versions were given, in
        /// which case ResolveInitialState derives the pairs from the versions.
        /// </summary>
        public IReadOnlyCollection<VersionFamilyKey>? InputObjects { get; internal set; }

        /// <summary>
        /// Requested version ids. An empty list means every version of the resolved objects is
        /// included.
        /// </summary>
        public IReadOnlyCollection<int>? InputVersions { get; internal set; }

        public IReadOnlyDictionary<VersionFamilyKey, VersionFamilySpecification>? ResolvedObjects { get; private set; }

        public IReadOnlyDictionary<int, VersionSpecification>? ResolvedVersions { get; private set; }

        /// <summary>
        /// Snapshot maps from the two reads. An entity missing from either side reaches Compare as
        /// a default value.
        /// </summary>
        public IReadOnlyDictionary<VersionFamilySpecification, SharedObjectProperties>? ObjectsBefore { get; private set; }

        public IReadOnlyDictionary<VersionFamilySpecification, SharedObjectProperties>? ObjectsAfter { get; private set; }

        public IReadOnlyDictionary<VersionSpecification, SharedVersionProperties>? VersionsBefore { get; private set; }

        public IReadOnlyDictionary<VersionSpecification, SharedVersionProperties>? VersionsAfter { get; private set; }

        /// <summary>
        /// Each Commit overload replaces both error maps. Object errors are keyed by type and
        /// product, and version errors by integer id.
        /// </summary>
        public IReadOnlyDictionary<VersionFamilyKey, IReadOnlyCollection<PdmError>>? ObjectErrors { get; private set; }

        public IReadOnlyDictionary<int, IReadOnlyCollection<PdmError>>? VersionErrors { get; private set; }

        /// <summary>
        /// Set by Failure; its message becomes the packet's failureReason.
        /// </summary>
        public Exception? Fault { get; private set; }

        /// <summary>
        /// Rows with a zero or null _ERRCODE count as success. Failed rows without _ID_VERSION
        /// become object errors grouped by type and product, and failed rows with it become version
        /// errors grouped by version id. For example, failed rows (A, P, code 5, no version), (A,
        /// P, code 7, no version) and (version 12, code 3) give ObjectErrors {A/P: [5, 7]} and
        /// VersionErrors {12: [3]}.
        /// </summary>
        public void Commit(IReadOnlyCollection<DtoDS_SetIsOriginAndParticipantForObjects> result)
        {
            static bool IsValid(DtoDS_SetIsOriginAndParticipantForObjects row)
            {
                return row._ERRCODE.GetValueOrDefault(0) == 0;
            }

            // Returns null only for valid rows, which the Where clauses filter out first, so the
            // stored error lists hold no nulls.
            static PdmError? ExtractError(DtoDS_SetIsOriginAndParticipantForObjects row)
            {
                if (IsValid(row))
                {
                    return null;
                }

                return new PdmError()
                {
                    Code = row._ERRCODE!.Value,
                    Message = row._ERRMSG!,
                };
            }

            // Grouping by a fresh VersionFamilyKey per row relies on that type comparing by Type
            // and Product.
            this.ObjectErrors = result
                .Where(x => !IsValid(x) && !x._ID_VERSION.HasValue)
                .GroupBy(x => new VersionFamilyKey()
                {
                    Type = x._TYPE,
                    Product = x._PRODUCT,
                }, ExtractError)
                .ToDictionary(x => x.Key, x => (IReadOnlyCollection<PdmError>)x.ToArray().AsReadOnly());

            this.VersionErrors = result
                .Where(x => !IsValid(x) && x._ID_VERSION.HasValue)
                .GroupBy(x => x._ID_VERSION!.Value, ExtractError)
                .ToDictionary(x => x.Key, x => (IReadOnlyCollection<PdmError>)x.ToArray().AsReadOnly());

            this.Confirm();
        }

        public void Commit(IReadOnlyCollection<DtoDS_SetStubVersions> result)
        {
            static bool IsValid(DtoDS_SetStubVersions row)
            {
                return row._ERRCODE.GetValueOrDefault(0) == 0;
            }

            static PdmError? ExtractError(DtoDS_SetStubVersions row)
            {
                if (IsValid(row))
                {
                    return null;
                }

                return new PdmError()
                {
                    Code = row._ERRCODE!.Value,
                    Message = row._ERRMSG!,
                };
            }

            // Every failure of this result set is treated as a version error. ObjectErrors is
            // still set to an empty map because WriteBody reads it without a null check.
            this.ObjectErrors = new Dictionary<VersionFamilyKey, IReadOnlyCollection<PdmError>>();

            // Unlike the first overload, _ID_VERSION is grouped on directly, with no HasValue
            // split.
            this.VersionErrors = result
                .Where(x => !IsValid(x))
                .GroupBy(x => x._ID_VERSION, ExtractError)
                .ToDictionary(x => x.Key, x => (IReadOnlyCollection<PdmError>)x.ToArray().AsReadOnly());

            this.Confirm();
        }

        public void Commit(IReadOnlyCollection<DtoDS_SetVersionGuids> result)
        {
            static bool IsValid(DtoDS_SetVersionGuids row)
            {
                return row._ERRCODE.GetValueOrDefault(0) == 0;
            }

            static PdmError? ExtractError(DtoDS_SetVersionGuids row)
            {
                if (IsValid(row))
                {
                    return null;
                }

                return new PdmError()
                {
                    Code = row._ERRCODE!.Value,
                    Message = row._ERRMSG!,
                };
            }

            // As in the stub overload, every failure goes to VersionErrors, here grouped by the
            // row's _ID_OBJECT value.
            this.ObjectErrors = new Dictionary<VersionFamilyKey, IReadOnlyCollection<PdmError>>();

            this.VersionErrors = result
                .Where(x => !IsValid(x))
                .GroupBy(x => x._ID_OBJECT, ExtractError)
                .ToDictionary(x => x.Key, x => (IReadOnlyCollection<PdmError>)x.ToArray().AsReadOnly());

            this.Confirm();
        }

        protected override void ResolveInitialState()
        {
            // Defaulting to an empty array lets later code use InputVersions! and treat an empty
            // list as no version filter.
            if (this.InputVersions.IsNullOrEmpty())
            {
                this.InputVersions = Array.Empty<int>();
            }

            // When only versions were requested, the owning objects are looked up from them.
            // DistinctBy on _ID_MAIN yields one key per object even when several requested
            // versions share that object.
            if (this.InputObjects.IsNullOrEmpty())
            {
                this.InputObjects = this.Database.PROC_GetObjectsAudit(
                        ConvertEx.ToBigEndian(this.InputVersions.ToArray()),
                        Result.List<DtoPROC_GetObjectsAudit>)
                    .DistinctBy(x => x._ID_MAIN)
                    .Select(x => new VersionFamilyKey()
                    {
                        Type = x._TYPE,
                        Product = x._PRODUCT,
                    })
                    .ToArray();
            }

            // The same rows feed both the resolution maps and the Before snapshot, so both
            // describe one read.
            var properties = this.GetProperties();

            // DistinctBy keeps one row per object id. ToDictionary then throws ArgumentException
            // if two distinct object ids share a type and product.
            this.ResolvedObjects = properties
                .DistinctBy(x => x._ID_MAIN)
                .ToDictionary(
                    x => new VersionFamilyKey()
                    {
                        Type = x._TYPE_NAME,
                        Product = x._PRODUCT,
                    },
                    x => new VersionFamilySpecification()
                    {
                        Id = x._ID_MAIN,
                        Key = new VersionFamilyKey()
                        {
                            Type = x._TYPE_NAME,
                            Product = x._PRODUCT,
                        },
                    });

            // Keyed by version id without deduplication, so a version id that appears in two rows
            // throws ArgumentException.
            this.ResolvedVersions = properties.ToDictionary(
                x => x._VERSION_ID,
                x => new VersionSpecification(0, null, null, null)
                {
                    Id = x._VERSION_ID,
                    Type = x._TYPE_NAME,
                    Product = x._PRODUCT,
                    Version = x._VERSION_NUMBER,
                });

            ExtractState(properties, out var objects, out var versions);

            this.ObjectsBefore = objects;
            this.VersionsBefore = versions;
        }

        /// <summary>
        /// Relies on the inputs as ResolveInitialState left them, so it must run after that method.
        /// Entities absent from this read show up as missing After values.
        /// </summary>
        protected override void ResolveModifiedState()
        {
            var properties = this.GetProperties();

            ExtractState(properties, out var objects, out var versions);

            this.ObjectsAfter = objects;
            this.VersionsAfter = versions;
        }

        /// <summary>
        /// With neither objects nor versions requested there is nothing to audit, so the scope
        /// cancels itself.
        /// </summary>
        protected override void OnCreate()
        {
            if (this.InputObjects.IsNullOrEmpty() && this.InputVersions.IsNullOrEmpty())
            {
                this.Cancel();
                return;
            }
        }

        /// <summary>
        /// Clears the inputs, resolutions, snapshots and errors, but keeps Fault and Session.
        /// </summary>
        protected override void OnCancel()
        {
            this.InputObjects = null;
            this.ResolvedObjects = null;
            this.ObjectsBefore = null;
            this.ObjectsAfter = null;
            this.ObjectErrors = null;

            this.InputVersions = null;
            this.ResolvedVersions = null;
            this.VersionsBefore = null;
            this.VersionsAfter = null;
            this.VersionErrors = null;
        }

        public void Failure(Exception fault)
        {
            this.Fault = fault;
        }

        /// <summary>
        /// Compare walks only the entities resolved in the initial read, so an entity that appears
        /// only in the After read is not reported. The ! operators assume both resolve steps have
        /// run.
        /// </summary>
        protected override AuditPacket GetEvent()
        {
            return new PropertiesUpdatePacket(this.Session)
            {
                Context = this,
                ObjectChanges = Compare<VersionFamilySpecification, SharedObjectProperties>(
                    this.ResolvedObjects!.Values,
                    this.ObjectsBefore!,
                    this.ObjectsAfter!,
                    AreEqual),

                VersionChanges = Compare<VersionSpecification, SharedVersionProperties>(
                    this.ResolvedVersions!.Values,
                    this.VersionsBefore!,
                    this.VersionsAfter!,
                    AreEqual),
            };
        }

        /// <summary>
        /// Stages the type and product pairs of InputObjects as string columns in the
        /// #tmpTypesAndProducts temp table, then runs the properties query, which takes no other
        /// arguments here. When InputVersions is non-empty, the rows are narrowed to those ids. For
        /// example, inputs {12, 15} keep rows with _VERSION_ID 12 or 15 and drop every other
        /// version of the same objects.
        /// </summary>
        private IReadOnlyCollection<DtoDS_Audit_GetDistrObjectProperties> GetProperties()
        {
            this.Database.DS_CreateVersionFamilyListTable();

            this.Database.LoadTable(
                this.InputObjects!,
                "#tmpTypesAndProducts",
                "tmpTypesAndProducts",
                m => m
                    .Map("stTypeName", x => x.Type, System.Data.DbType.String, false, false)
                    .Map("stKeyAttr", x => x.Product, System.Data.DbType.String, false, false),
                true);

            var properties = this.Database.DS_Audit_GetDistrObjectProperties(Result.List<DtoDS_Audit_GetDistrObjectProperties>);

            if (this.InputVersions!.Any())
            {
                return properties
                    .Where(x => this.InputVersions!.Contains(x._VERSION_ID))
                    .ToArray();
            }

            return properties;
        }

        /// <summary>
        /// Builds snapshots keyed by fresh specification instances, so Compare's lookups with the
        /// resolved values depend on those types comparing by content. Guid.Parse throws if a row's
        /// _VERSION_GUID is not a valid GUID string.
        /// </summary>
        private static void ExtractState(
            IReadOnlyCollection<DtoDS_Audit_GetDistrObjectProperties> properties,
            out IReadOnlyDictionary<VersionFamilySpecification, SharedObjectProperties> objects,
            out IReadOnlyDictionary<VersionSpecification, SharedVersionProperties> versions)
        {
            objects = properties
                .DistinctBy(x => x._ID_MAIN)
                .ToDictionary(
                    x => new VersionFamilySpecification()
                    {
                        Id = x._ID_MAIN,
                        Key = new VersionFamilyKey()
                        {
                            Type = x._TYPE_NAME,
                            Product = x._PRODUCT,
                        },
                    },
                    x => new SharedObjectProperties()
                    {
                        Participant = x._PARTICIPANT,
                        IsOriginal = x._IS_ORIGIN,
                    });

            versions = properties.ToDictionary(
                x => new VersionSpecification(0, null, null, null)
                {
                    Id = x._VERSION_ID,
                    Type = x._TYPE_NAME,
                    Product = x._PRODUCT,
                    Version = x._VERSION_NUMBER,
                },
                x => new SharedVersionProperties()
                {
                    Identifier = Guid.Parse(x._VERSION_GUID),
                    IsStub = x._IS_STUB,
                });
        }

        /// <summary>
        /// For each entity, a missing before or after entry comes back as default(TState).
        /// ValueChange.Check judges the pair with areEqual, and a null result means no entry, so
        /// only real changes are kept.
        /// </summary>
        private static IReadOnlyDictionary<TId, ValueChange<TState>> Compare<TId, TState>(
            IEnumerable<TId> entities,
            IReadOnlyDictionary<TId, TState> before,
            IReadOnlyDictionary<TId, TState> after,
            Func<TState, TState, bool> areEqual)
        {
            var result = new Dictionary<TId, ValueChange<TState>>();

            foreach (var entity in entities)
            {
                before.TryGetValue(entity, out var memberBefore);
                after.TryGetValue(entity, out var memberAfter);

                var change = ValueChange.Check(memberBefore, memberAfter, areEqual);

                if (change != null)
                {
                    result.Add(entity, change);
                }
            }

            return result;
        }

        private static bool AreEqual(SharedObjectProperties x, SharedObjectProperties y)
        {
            // Null, empty and whitespace-only participants all compare equal, so null, "" and "  "
            // match, while "abc" and "ABC" differ because the comparison is ordinal.
            static string CoalesceEmpty(string? value)
            {
                return string.IsNullOrWhiteSpace(value) ? string.Empty : value;
            }

            if (x.IsOriginal != y.IsOriginal)
            {
                return false;
            }

            if (!string.Equals(CoalesceEmpty(x.Participant), CoalesceEmpty(y.Participant), StringComparison.Ordinal))
            {
                return false;
            }

            return true;
        }

        /// <summary>
        /// Two versions differ when either the GUID identifier or the stub flag changes.
        /// </summary>
        private static bool AreEqual(SharedVersionProperties x, SharedVersionProperties y)
        {
            if (x.Identifier != y.Identifier)
            {
                return false;
            }

            if (x.IsStub != y.IsStub)
            {
                return false;
            }

            return true;
        }
    }
}
