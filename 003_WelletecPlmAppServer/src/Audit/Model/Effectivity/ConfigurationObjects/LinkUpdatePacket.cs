/*
 * Builds an audit record of how a configuration version's fixed links changed during one
 * operation, and writes it as XML. A Scope holds the state for that operation. It captures the
 * version's links before and after the change, and collects per-link error rows from the database
 * results or an exception. GetEvent then compares the two snapshots and hands the result to a
 * LinkUpdatePacket. The packet's WriteBody writes a success flag, the configuration, and one entry
 * for each link that changed or reported an error. GetState reads both Object and Session, so both
 * must be set before either state snapshot is taken.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml;
using Welletec.Plm.AppServer.Audit.Model.Common;
using Welletec.Plm.AppServer.Common;
using Welletec.Plm.AppServer.Service;
using Welletec.Plm.DbAccess;

namespace Welletec.Plm.AppServer.Audit.Model.Effectivity.ConfigurationObjects
{
    internal class LinkUpdatePacket : AuditPacket
    {
        public LinkUpdatePacket(ClientSession session) : base(session.Database.DatabaseName, session.Username)
        {
        }

        protected override string ElementName => "EffectivityOptionsModified";

        internal Scope Context { get; init; }

        public required IReadOnlyDictionary<Link.Id, ValueChange<Link>> Changes { get; init; }

        public required Exception Fault { get; init; }

        protected override void WriteBody(XmlWriter w)
        {
            // A non-null Fault marks the whole event as unsuccessful, and its message becomes the
            // failure reason.
            if (Fault is not null)
            {
                WriteAttribute(w, "successful", false);
                WriteAttribute(w, "failureReason", Fault.Message);
            }
            else
                WriteAttribute(w, "successful", true);

            w.WriteStartElement("Configuration");
            WriteVersionSpecification(w, Context.Object);
            w.WriteEndElement();

            w.WriteStartElement("Links");
            // AccessedLinks holds every link seen in either snapshot. A link with no change is
            // still written, as a bare state, if any error row names it; otherwise it is left out.
            foreach ((var id, var link) in Context.AccessedLinks)
                if (Changes.TryGetValue(id, out var change))
                    Write(w, id, change, WriteState);
                else if (Context.Errors?.Any(x => x.Key.Link == id) == true)
                    WriteState(w, id, link);
            w.WriteEndElement();
        }

        /// <summary>
        /// Writes one change using the given state writer. Add writes the After state and Remove
        /// writes the Before state.
        /// </summary>
        private static void Write(XmlWriter w, Link.Id link, ValueChange<Link> change, Action<XmlWriter, Link.Id, Link> writer)
        {
            if (change == null)
                return;

            switch (change.Operation)
            {
                case AddRemoveModifyAccessType.Add:
                    w.WriteStartElement("Added");
                    writer(w, link, change.After);
                    w.WriteEndElement();
                    break;
                case AddRemoveModifyAccessType.Remove:
                    w.WriteStartElement("Removed");
                    writer(w, link, change.Before);
                    w.WriteEndElement();
                    break;
                // Both the Modify case and the unknown case write their complete element first and
                // only then throw. The partial XML is therefore already in the writer when the
                // exception leaves WriteBody.
                case AddRemoveModifyAccessType.Modify:
                    w.WriteStartElement("Modified");
                    w.WriteStartElement("Before");
                    writer(w, link, change.Before);
                    w.WriteEndElement();
                    w.WriteStartElement("After");
                    writer(w, link, change.After);
                    w.WriteEndElement();
                    w.WriteEndElement();
                    throw new InvalidOperationException("Зарегистрировано изменение объекта вместо добавления/удаления");
                default:
                    w.WriteStartElement("Unknown");
                    WriteAttribute(w, "change", change.Operation);
                    w.WriteStartElement("Before");
                    writer(w, link, change.Before);
                    w.WriteEndElement();
                    w.WriteStartElement("After");
                    writer(w, link, change.After);
                    w.WriteEndElement();
                    w.WriteEndElement();
                    throw new NotImplementedException(change.Operation.ToString());
            }
        }

        /// <summary>
        /// Groups errors under the endpoint whose version they name. An error for link 5 keyed (5,
        /// source id) follows Source, and one keyed (5, target id) follows Target. Errors for the
        /// link with any other version id come last.
        /// </summary>
        private void WriteState(XmlWriter w, Link.Id id, Link link)
        {
            w.WriteStartElement("Link");
            WriteAttribute(w, "id", id.Value);
            WriteAttribute(w, "type", link.Type);

            Write(w, "Source", link.Source);
            // The lookup indexer gives an empty sequence for a key with no errors, so endpoints
            // without errors get no Errors element.
            Write(w, Context.Errors[(id, link.Source.Id)]);
            Write(w, "Target", link.Target);
            Write(w, Context.Errors[(id, link.Target.Id)]);
            Write(w, Context.Errors.Where(x => x.Key.Link == id && x.Key.Version != link.Source.Id && x.Key.Version != link.Target.Id).SelectMany(x => x));

            w.WriteEndElement();
        }

        private static void Write(XmlWriter w, string name, VersionSpecification version)
        {
            w.WriteStartElement(name);
            WriteVersionSpecification(w, version);
            w.WriteEndElement();
        }

        /// <summary>
        /// Skips the element only when the count is known without enumerating and is zero. A
        /// sequence that can't report its count, such as the SelectMany result above, may still
        /// produce an empty Errors element.
        /// </summary>
        private static void Write(XmlWriter w, IEnumerable<PdmError> errors)
        {
            if (errors.TryGetNonEnumeratedCount(out var count) && count == 0)
                return;

            w.WriteStartElement("Errors");
            foreach (var error in errors)
                Write(w, "Error", error);
            w.WriteEndElement();
        }

        private static void Write(XmlWriter w, string name, PdmError error)
        {
            w.WriteStartElement(name);
            WriteAttribute(w, "code", error.Code);
            WriteAttribute(w, "message", error.Message);
            w.WriteEndElement();
        }

        internal sealed class Link
        {
            public required string Type { get; init; }

            public required VersionSpecification Source { get; init; }

            public required VersionSpecification Target { get; init; }

            /// <summary>
            /// Being a record struct, Id compares by Value. This lets it serve as a dictionary key
            /// and a lookup key.
            /// </summary>
            internal readonly record struct Id(int Value);
        }

        internal sealed class PdmError
        {
            public required int Code { get; init; }

            public required string Message { get; init; }
        }

        /// <summary>
        /// Carries one audited operation from creation through its before and after snapshots to
        /// the finished packet.
        /// </summary>
        internal class Scope : Auditor.EventScope
        {
            internal ClientSession Session { get; set; }

            internal VersionSpecification Object { get; set; }

            internal IReadOnlyDictionary<Link.Id, Link> Before { get; private set; }

            internal IReadOnlyDictionary<Link.Id, Link> After { get; private set; }

            /// <summary>
            /// Keyed by link id and the version id an error row names. It stays null until a Commit
            /// sets it.
            /// </summary>
            internal ILookup<(Link.Id Link, int Version), PdmError> Errors { get; private set; }

            /// <summary>
            /// Filled by each GetState call. When a link appears in both snapshots, the later
            /// snapshot's data replaces the earlier.
            /// </summary>
            internal Dictionary<Link.Id, Link> AccessedLinks { get; } = [];

            internal Exception Fault { get; private set; }

            /// <summary>
            /// Stores the error rows from the fix operation's results and then confirms the scope.
            /// The unfix overload below does the same for its own result type.
            /// </summary>
            internal void Commit(IEnumerable<DtoFixVersionConfLinks> results)
            {
                Errors = ExtractErrors(results, x => (new Link.Id(x._LINK_ID), x._VERSION_ID), x => (x._ERRCODE, x._ERRMSG));
                Confirm();
            }

            internal void Commit(IEnumerable<DtoUnfixVersionConfLinks> results)
            {
                Errors = ExtractErrors(results, x => (new Link.Id(x._LINK_ID), x._VERSION_ID), x => (x._ERRCODE, x._ERRMSG));
                Confirm();
            }

            /// <summary>
            /// Creation fails without a configuration object, because every later snapshot reads
            /// Object.Id.
            /// </summary>
            protected override void OnCreate()
            {
                if (Object == null)
                    throw new InvalidOperationException("Объект конфигурации не указан");
            }

            /// <summary>
            /// Clears everything a cancelled scope captured. AccessedLinks is not cleared here.
            /// </summary>
            protected override void OnCancel()
            {
                Session = null;
                Object = null;
                Before = null;
                After = null;
                Errors = null;
                Fault = null;
            }

            /// <summary>
            /// Records the exception instead of errors, so the packet reports failureReason, and
            /// still confirms the event.
            /// </summary>
            public override void Failure(Exception reason)
            {
                Fault = reason;
                Confirm();
            }

            protected override void ResolveInitialState()
            {
                // Replaces the caller's Object with the version resolved from its Id before the
                // first snapshot is taken.
                Object = Database.ResolveVersion(Object.Id);
                Before = GetState();
            }

            protected override void ResolveModifiedState()
            {
                After = GetState();
            }

            protected override AuditPacket GetEvent()
            {
                // The comparer passed here reports any two present states as equal. How a pair of
                // states becomes a change is left to ValueChange.Check.
                var changes = Compare(Before, After, (_, _) => true);
                return new LinkUpdatePacket(Session)
                {
                    Context = this,
                    Changes = changes,
                    Fault = Fault,
                };
            }

            private IReadOnlyDictionary<Link.Id, Link> GetState()
            {
                // First gets the ids of the links fixed for this version under the session's lock.
                // It then fetches details for those ids, passed as one packed buffer.
                var links = Database
                    .GetVersionConfFixedLinks<List<DtoGetVersionConfFixedLinks>>(Object.Id, Session.LockId, Result.List);

                // ToDictionary throws if the details query returns the same link id twice.
                var state = Database
                    .PROC_GetLinksObjectsInfo<List<DtoPROC_GetLinksObjectsInfo>>(ConvertEx.ToBigEndian([.. links.Select(x => x._LINK_ID)]), Result.List)
                    .ToDictionary(x => new Link.Id(x._LINK_ID), x => new Link()
                    {
                        Type = x._LINKTYPE,
                        Source = new(x._PARENT_ID, x._PARENT_TYPE, x._PARENT_PRODUCT, x._PARENT_VERSION),
                        Target = new(x._CHILD_ID, x._CHILD_TYPE, x._CHILD_PRODUCT, x._CHILD_VERSION),
                    });

                foreach (var (id, link) in state)
                    AccessedLinks[id] = link;
                return state;
            }

            /// <summary>
            /// Keeps only rows whose code is non-zero. A row with code null or 0 counts as success
            /// and is dropped, while a row with code 17 becomes a PdmError under its key.
            /// </summary>
            private static ILookup<TEntityKey, PdmError> ExtractErrors<TResult, TEntityKey>(IEnumerable<TResult> results, Func<TResult, TEntityKey> keyProvider, Func<TResult, (int? Code, string Message)> errorProvider) => results
                    .Select(x => (Key: keyProvider(x), Error: errorProvider(x)))
                    .Where(x => x.Error.Code.GetValueOrDefault() != 0)
                    .ToLookup(x => x.Key, x => new PdmError()
                    {
                        Code = x.Error.Code.Value,
                        Message = x.Error.Message,
                    });

            protected static IReadOnlyDictionary<TEntityKey, ValueChange<TState>> Compare<TEntityKey, TState>(IReadOnlyDictionary<TEntityKey, TState> before, IReadOnlyDictionary<TEntityKey, TState> after, Func<TState, TState, bool> areEqual)
            {
                var changes = new Dictionary<TEntityKey, ValueChange<TState>>();
                // Works over the union of keys, so a key found in only one snapshot is checked
                // with the default state on its missing side.
                foreach (var key in before.Keys.Union(after.Keys))
                {
                    before.TryGetValue(key, out var oldState);
                    after.TryGetValue(key, out var newState);
                    var change = ValueChange.Check(oldState, newState, areEqual);
                    if (change != null)
                        changes.Add(key, change);
                }
                return changes;
            }

            /// <summary>
            /// Except compares as sets, so repeated keys collapse to one entry. All removals are
            /// listed before all additions.
            /// </summary>
            protected static IReadOnlyCollection<(TEntityKey, AddRemoveAccessType)> Compare<TEntityKey>(IEnumerable<TEntityKey> before, IEnumerable<TEntityKey> after, IEqualityComparer<TEntityKey> equality)
            {
                var changes = new List<(TEntityKey, AddRemoveAccessType)>();
                foreach (var removed in before.Except(after, equality))
                    changes.Add((removed, AddRemoveAccessType.Remove));
                foreach (var added in after.Except(before, equality))
                    changes.Add((added, AddRemoveAccessType.Add));
                return changes;
            }
        }
    }
}
