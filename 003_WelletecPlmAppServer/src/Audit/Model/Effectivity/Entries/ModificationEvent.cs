/*
 * Builds XML audit records stating that an effectivity link entry was modified, and gathers the
 * data those records need. The packet body writes a success flag and, when a fault is present, its
 * message. Static helpers write an optional version element and a list of errors. Nested classes
 * hold snapshots of links, link entries, CAD properties and attribute values. The nested
 * EventScope loads entry rows from the database, turns them into link and entry dictionaries,
 * diffs before and after states, and gathers per-entity errors from result rows; Failure stores
 * the exception and confirms the scope, while cancelling clears everything collected.
 */
using System.Security.Cryptography;
using System.Xml;
using Welletec.Plm.AppServer.Audit.Model.Common;
using Welletec.Plm.AppServer.Common.Models;
using Welletec.Plm.AppServer.MainSystem;
using Welletec.Plm.AppServer.Service;
using Welletec.Plm.DbAccess;

namespace Welletec.Plm.AppServer.Audit.Model.Effectivity.Entries;

internal abstract class ModificationEvent : AuditPacket
{
    protected override string ElementName
    {
        get { return "EffectivityLinkEntryModified"; }
    }

    /// <summary>
    /// Null means the modification succeeded. Because the property is required, every concrete
    /// event must set it explicitly, even when it is null.
    /// </summary>
    public required Exception? Fault { get; init; }

    /// <summary>
    /// The database name and user name are read from the session, so the session must not be null
    /// here.
    /// </summary>
    protected ModificationEvent(ClientSession session)
        : base(session.Database.DatabaseName, session.Username)
    {
    }

    protected override void WriteBody(XmlWriter w)
    {
        // Only the exception message is written into the record; its type and stack trace are not.
        if (Fault != null)
        {
            WriteAttribute(w, "successful", false);
            WriteAttribute(w, "failureReason", Fault.Message);
        }
        else
        {
            WriteAttribute(w, "successful", true);
        }
    }

    protected static void Write(XmlWriter w, string name, VersionSpecification? version)
    {
        // A missing version writes no element at all, not an empty one.
        if (version == null)
        {
            return;
        }

        w.WriteStartElement(name);
        WriteVersionSpecification(w, version);
        w.WriteEndElement();
    }

    protected static void Write(XmlWriter w, string name, IEnumerable<PdmError> errors)
    {
        // An empty collection is skipped only when its count is known without enumerating it. An
        // empty List writes nothing, but an empty lazy query still writes an empty wrapper
        // element.
        if (errors.TryGetNonEnumeratedCount(out var count) && count == 0)
        {
            return;
        }

        w.WriteStartElement(name);

        foreach (var error in errors)
        {
            w.WriteStartElement("Error");
            WriteAttribute(w, "code", error.Code);
            WriteAttribute(w, "message", error.Message);
            w.WriteEndElement();
        }

        w.WriteEndElement();
    }

    internal sealed class Link
    {
        public required string Type { get; init; }
        public required VersionSpecification Source { get; init; }
        public required VersionSpecification Target { get; init; }
    }

    internal sealed class LinkEntry
    {
        public required bool Discrete { get; init; }
        public required Guid Key { get; init; }
        public required Guid FamilyKey { get; init; }
        /// <summary>
        /// Both bounds are taken from the row as they are; their order is not checked here.
        /// </summary>
        public required (double Min, double Max) Quantity { get; init; }
        public required CadProperties? CadProperties { get; init; }
    }

    internal sealed class CadProperties
    {
        public required string? Key { get; init; }
        public required PdmMatrix4x4? Placement { get; init; }
    }

    internal abstract class AttributeValueBase
    {
    }

    internal sealed class AttributeValue : AttributeValueBase
    {
        public required string Value { get; init; }
        public required string? Unit { get; init; }
    }

    internal sealed class AttributeBinaryValue : AttributeValueBase
    {
        private string? _checksum;

        public required byte[] Value { get; init; }
        /// <summary>
        /// The hash is computed on first access and then reused on later reads.
        /// </summary>
        public string Checksum => _checksum ?? (_checksum = CalculateChecksum());
        /// <summary>
        /// A null array reports a length of 0 instead of throwing.
        /// </summary>
        public int Length => Value?.Length ?? 0;

        private string CalculateChecksum()
        {
            if (Value == null || Value.Length == 0)
            {
                return string.Empty;
            }

            // A SHA-1 digest is 20 bytes, so a non-empty value yields 40 uppercase hex characters.
            return Convert.ToHexString(SHA1.HashData(Value)).Replace("-", string.Empty);
        }
    }

    public abstract class EventScope : Auditor.EventScope
    {
        internal ClientSession? Session { get; set; }
        internal Exception? Fault { get; private set; }
        /// <summary>
        /// Both lookups start empty so callers can index them directly. Indexing a key that an
        /// ILookup does not contain returns an empty sequence.
        /// </summary>
        internal ILookup<LinkId, PdmError> LinkErrors { get; set; } = CreateEmptyLookup<LinkId, PdmError>();
        internal ILookup<LinkEntryId, PdmError> EntryErrors { get; set; } = CreateEmptyLookup<LinkEntryId, PdmError>();
        internal IReadOnlyDictionary<LinkId, Link>? ResolvedLinks { get; set; }

        /// <summary>
        /// The reason is stored before Confirm is called, so a failed operation is confirmed
        /// together with its fault rather than cancelled.
        /// </summary>
        public override void Failure(Exception reason)
        {
            Fault = reason;

            Confirm();
        }

        protected override void OnCreate()
        {
        }

        /// <summary>
        /// All collected state is dropped, and the two error lookups are set to null rather than to
        /// empty lookups.
        /// </summary>
        protected override void OnCancel()
        {
            Session = null;
            Fault = null;
            ResolvedLinks = null;
            LinkErrors = null;
            EntryErrors = null;
        }

        /// <summary>
        /// The union of keys covers entities that were added, removed or kept. A key present on
        /// only one side gets default(TState) for the other side. For example, before {A:1, B:2}
        /// and after {B:3, C:4} check A, B and C. Only changes that ValueChange.Check returns as
        /// non-null are kept.
        /// </summary>
        protected static IReadOnlyDictionary<TEntityKey, ValueChange<TState>> Compare<TEntityKey, TState>(
            IReadOnlyDictionary<TEntityKey, TState> before,
            IReadOnlyDictionary<TEntityKey, TState> after,
            Func<TState, TState, bool> areEqual)
            where TEntityKey : notnull
        {
            var changes = new Dictionary<TEntityKey, ValueChange<TState>>();

            foreach (var key in before.Keys.Union(after.Keys))
            {
                before.TryGetValue(key, out var prevState);
                after.TryGetValue(key, out var state);

                var change = ValueChange.Check<TState>(
                    prevState,
                    state,
                    areEqual);

                if (change != null)
                {
                    changes.Add(key, change);
                }
            }

            return changes;
        }

        protected static ILookup<TEntityKey, PdmError> ExtractErrors<TEntityKey, TResult>(
            IEnumerable<TResult> results,
            Func<TResult, TEntityKey> entityKey,
            Func<TResult, (int? Code, string Message)> error)
            where TEntityKey : notnull
        {
            // Rows whose code is null or 0 are dropped, and each key can hold several errors. For
            // example, codes null, 0 and 5 for the same key leave that key with one error, code 5.
            return
                results
                    .Select(x => new
                    {
                        Key = entityKey(x),
                        Error = error(x)
                    })
                    .Where(x => x.Error.Code.GetValueOrDefault() != 0)
                    .ToLookup(
                        x => x.Key,
                        x => new PdmError
                        {
                            Code = x.Error.Code!.Value,
                            Message = x.Error.Message
                        });
        }

        protected static ILookup<TKey, TValue> CreateEmptyLookup<TKey, TValue>()
            where TKey : notnull
        {
            // The source is empty, so the selectors never run and exist only to give the lookup
            // its types.
            return Enumerable.Empty<object>().ToLookup(x => default(TKey), x => default(TValue));
        }

        protected IReadOnlyCollection<DtoDA_GetLinkEntriesToCompareObjects> FetchEntries(IEnumerable<LinkId> links)
        {
            // The distinct raw ids must be loaded first, because the procedure call below reads
            // them together with the session lock id.
            ObjectInfoSystem.LoadLinkIds(Database, links.Distinct().Select(x => x.Value));

            // Session must be set before this call. The null-forgiving operator only silences the
            // compiler; it does not prevent a null dereference.
            return DbLoodsmanSession.DA_GetLinkEntriesToCompareObjects(Database, Session!.LockId, Result.List);
        }

        protected virtual IReadOnlyCollection<DtoAudit_GetLinkEntries> FetchEntries(IEnumerable<LinkEntryId> entries)
        {
            // The temporary table must exist before it is filled. It is then loaded with distinct
            // ids as the Int32 column inId, and only after that does the query read it.
            DbLoodsmanSession.Audit_CreateLinkeEntryIdTable(Database);
            
            Database.LoadTable(
                entries.Distinct(),
                "#entryIds",
                "tmpEntryIds",
                m => m
                    .Map("inId", x => x.Value, System.Data.DbType.Int32, false, false),
                true);

            return DbLoodsmanSession.Audit_GetLinkEntries(Database, Session!.LockId, Result.List);
        }

        protected static IReadOnlyDictionary<LinkId, Link> ReadLinks(IEnumerable<DtoAudit_GetLinkEntries> entries)
        {
            // Every row repeats its link's type, source and target, so the first row of each group
            // is enough to describe the link.
            return entries
                .GroupBy(x => LinkId.Create(x._LINK_ID))
                .ToDictionary(
                    x => x.Key,
                    linkEntries =>
                    {
                        var first = linkEntries.First();

                        return new Link
                        {
                            Type = first._LINK_TYPE,
                            Source = new VersionSpecification(
                                first._PARENT_ID, first._PARENT_TYPE, first._PARENT_NAME, first._PARENT_VERSION),
                            Target = new VersionSpecification(
                                first._CHILD_ID, first._CHILD_TYPE, first._CHILD_NAME, first._CHILD_VERSION)
                        };
                    });
        }

        protected static IReadOnlyDictionary<LinkEntryId, LinkEntry> ReadEntries(
            IReadOnlyCollection<DtoAudit_GetLinkEntries> entries)
        {
            // ToDictionary throws if two rows share an entry id.
            return entries.ToDictionary(
                x => LinkEntryId.Create(x._ENTRY_ID),
                x => new LinkEntry
                {
                    Discrete = Convert.ToBoolean(x._ENTRY_KIND),
                    Key = x._ENTRY_GUID,
                    FamilyKey = x._ENTRY_FAMILY,
                    Quantity = (x._ENTRY_QUANTITY_MIN, x._ENTRY_QUANTITY_MAX),
                    CadProperties = ReadCadProperties(x)
                });
        }

        private static CadProperties? ReadCadProperties(DtoAudit_GetLinkEntries row)
        {
            // Whitespace-only values count as absent. When both the key and the placement are
            // absent, the entry carries no CAD object at all.
            var hasKey = !string.IsNullOrWhiteSpace(row._ENTRY_CAD_KEY);
            var hasPlacement = !string.IsNullOrWhiteSpace(row._ENTRY_CAD_PLACEMENT);

            if (!hasKey && !hasPlacement)
            {
                return null;
            }

            return new CadProperties
            {
                Key = hasKey ? row._ENTRY_CAD_KEY : null,
                Placement = hasPlacement ? new PdmMatrix4x4(row._ENTRY_CAD_PLACEMENT) : null
            };
        }
    }
}
