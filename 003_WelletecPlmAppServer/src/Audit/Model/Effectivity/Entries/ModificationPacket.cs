/*
 * Builds an XML audit record of link-entry edits. A scope snapshots entries into Before when
 * ResolveInitialState runs and into After when ResolveModifiedState runs; LinkScope covers whole
 * links and EntryScope covers listed entries. Each fetch also adds the link-to-entry pairs it sees
 * to Area. Commit overloads record link and entry errors from procedure results and call Confirm.
 * GetEvent diffs Before against After, trims Area to entries that changed or carry errors, and
 * passes itself as Context to a new ModificationPacket, whose WriteBody walks Area to emit each
 * link with its entry changes and errors.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml;
using Welletec.Plm.AppServer.Audit.Model.Common;
using Welletec.Plm.AppServer.Common;
using Welletec.Plm.AppServer.Common.Models;
using Welletec.Plm.AppServer.MainSystem;
using Welletec.Plm.AppServer.Service;
using Welletec.Plm.DbAccess;

namespace Welletec.Plm.AppServer.Audit.Model.Effectivity.Entries;

internal sealed class ModificationPacket : ModificationEvent
{
    /// <summary>
    /// GetEvent sets this to the scope itself, and WriteBody reads that scope's Area,
    /// ResolvedLinks, LinkErrors and EntryErrors.
    /// </summary>
    public required ModificationPacket.ScopeBase Context { get; init; }

    /// <summary>
    /// Holds the entry changes computed in GetEvent; entries with no key here are written only when
    /// they have errors.
    /// </summary>
    public required IReadOnlyDictionary<LinkEntryId, ValueChange<LinkEntry>> Changes { get; init; }


    public ModificationPacket(ClientSession session)
        : base(session)
    {
    }

    protected override void WriteBody(XmlWriter w)
    {
        base.WriteBody(w);

        // GetEvent has already trimmed Area, so each link left here has changed or failed entries,
        // or errors of its own.
        foreach (var (linkId, entries) in Context.Area)
        {
            // A link the initial query did not return has no type, source or target to write, so
            // it is emitted only as InvalidLink with its errors.
            if (Context.ResolvedLinks.TryGetValue(linkId, out var link))
            {
                w.WriteStartElement("Link");

                WriteAttribute(w, "id", linkId.ToString());
                WriteAttribute(w, "type", link.Type);

                Write(w, "Source", link.Source);
                Write(w, "Target", link.Target);

                // A set that GetEvent emptied, leaving the link only for its own errors, produces
                // no Entries element.
                if (entries.Any())
                {
                    w.WriteStartElement("Entries");

                    foreach (var linkEntryId in entries)
                    {
                        // A changed entry is written with its states, and those include its
                        // errors; an unchanged entry appears only as InvalidEntry when it has
                        // errors and is otherwise left out.
                        if (Changes.TryGetValue(linkEntryId, out var change))
                        {
                            Write(w, linkEntryId, change, WriteState);
                        }
                        else if (Context.EntryErrors[linkEntryId].Any())
                        {
                            w.WriteStartElement("InvalidEntry");

                            WriteAttribute(w, "id", linkEntryId.Value);

                            Write(w, "Errors", Context.EntryErrors[linkEntryId]);

                            w.WriteEndElement();
                        }
                    }

                    w.WriteEndElement();
                }

                Write(w, "Errors", Context.LinkErrors[linkId]);

                w.WriteEndElement();
            }
            else
            {
                w.WriteStartElement("InvalidLink");

                WriteAttribute(w, "id", linkId.ToString());

                Write(w, "Errors", Context.LinkErrors[linkId]);

                w.WriteEndElement();
            }
        }
    }

    /// <summary>
    /// Wraps one change in an Added, Removed or Modified element and passes writer only the states
    /// that exist for that operation: Add has After, Remove has Before, Modify has both. A null
    /// change writes nothing.
    /// </summary>
    private static void Write(XmlWriter w, LinkEntryId entry, ValueChange<LinkEntry> change, Action<XmlWriter, LinkEntryId, LinkEntry> writer)
    {
        if (change == null)
        {
            return;
        }

        switch (change.Operation)
        {
            case AddRemoveModifyAccessType.Add:

                w.WriteStartElement("Added");

                writer(w, entry, change.After);

                w.WriteEndElement();

                break;

            case AddRemoveModifyAccessType.Remove:

                w.WriteStartElement("Removed");

                writer(w, entry, change.Before);

                w.WriteEndElement();

                break;

            case AddRemoveModifyAccessType.Modify:

                w.WriteStartElement("Modified");

                w.WriteStartElement("Before");

                writer(w, entry, change.Before);

                w.WriteEndElement();

                w.WriteStartElement("After");

                writer(w, entry, change.After);

                w.WriteEndElement();

                w.WriteEndElement();

                break;

            // Any other operation still emits an Unknown element with both states before throwing,
            // so that partial output is already in the writer when NotImplementedException
            // propagates.
            default:

                w.WriteStartElement("Unknown");

                WriteAttribute(w, "change", change.Operation);

                w.WriteStartElement("Before");

                writer(w, entry, change.Before);

                w.WriteEndElement();

                w.WriteStartElement("After");

                writer(w, entry, change.After);

                w.WriteEndElement();

                w.WriteEndElement();

                throw new NotImplementedException(change.Operation.ToString());
        }
    }

    /// <summary>
    /// Discrete entries carry quantity bounds and optional CAD data, while generic entries get only
    /// identity attributes and errors. Errors are looked up on the scope by id, so an entry shows
    /// the same errors in its Before and After states.
    /// </summary>
    private void WriteState(XmlWriter w, LinkEntryId id, LinkEntry entry)
    {
        if (entry.Discrete)
        {
            w.WriteStartElement("DiscreteEntry");

            WriteAttribute(w, "id", id.Value);
            WriteAttribute(w, "plmKey", entry.Key.ToString());
            WriteAttribute(w, "familyKey", entry.FamilyKey.ToString());               

            w.WriteStartElement("Quantity");

            // Quantity is a pair whose Item1 is the lower bound, matching the Minimum/Maximum
            // names used in AreEqual.
            WriteAttribute(w, "min", entry.Quantity.Item1.ToString());
            WriteAttribute(w, "max", entry.Quantity.Item2.ToString());

            w.WriteEndElement();

            if (entry.CadProperties != null)
            {
                Write(w, "CAD", entry.CadProperties);
            }

            Write(w, "Errors", Context.EntryErrors[id]);

            w.WriteEndElement();
        }
        else
        {
            w.WriteStartElement("GenericEntry");

            WriteAttribute(w, "id", id.Value);
            WriteAttribute(w, "plmKey", entry.Key.ToString());
            WriteAttribute(w, "familyKey", entry.FamilyKey.ToString());

            Write(w, "Errors", Context.EntryErrors[id]);

            w.WriteEndElement();
        }
    }

    /// <summary>
    /// Each optional part is written only when present, so a block with a key but no placement
    /// yields a CAD element that has only a key attribute.
    /// </summary>
    private static void Write(XmlWriter w, string name, CadProperties properties)
    {
        w.WriteStartElement(name);

        if (properties.Key != null)
        {
            WriteAttribute(w, "key", properties.Key);
        }

        if (properties.Placement != null)
        {
            w.WriteStartElement("Placement");

            // The matrix is written row by row: M11..M14 becomes X and M41..M44 becomes W.
            WriteVector(w, "X", (properties.Placement.M11, properties.Placement.M12, properties.Placement.M13, properties.Placement.M14));
            WriteVector(w, "Y", (properties.Placement.M21, properties.Placement.M22, properties.Placement.M23, properties.Placement.M24));
            WriteVector(w, "Z", (properties.Placement.M31, properties.Placement.M32, properties.Placement.M33, properties.Placement.M34));
            WriteVector(w, "W", (properties.Placement.M41, properties.Placement.M42, properties.Placement.M43, properties.Placement.M44));

            w.WriteEndElement();
        }

        w.WriteEndElement();
    }

    /// <summary>
    /// Uses double.ToString() with no format provider, so the text follows the current culture's
    /// number format.
    /// </summary>
    internal static void WriteVector(XmlWriter w, string name, (double X, double Y, double Z, double W) vector)
    {
        w.WriteStartElement(name);

        WriteAttribute(w, "x", vector.X.ToString());
        WriteAttribute(w, "y", vector.Y.ToString());
        WriteAttribute(w, "z", vector.Z.ToString());
        WriteAttribute(w, "w", vector.W.ToString());

        w.WriteEndElement();
    }

    public abstract class ScopeBase : EventScope
    {
        /// <summary>
        /// Maps each link id to the entry ids seen under it. Both fetches add to the same sets, so
        /// an entry present only before or only after is still listed; GetEvent later replaces each
        /// set with the subset worth reporting.
        /// </summary>
        internal Dictionary<LinkId, ICollection<LinkEntryId>> Area { get; } = [];

        /// <summary>
        /// Snapshots keyed by entry id; the derived scopes' resolve methods fill them and GetEvent
        /// compares them.
        /// </summary>
        protected IReadOnlyDictionary<LinkEntryId, LinkEntry> Before { get; set; }

        protected IReadOnlyDictionary<LinkEntryId, LinkEntry> After { get; set; }

        /// <summary>
        /// Drops Area and both snapshots so that a cancelled scope keeps no collected state.
        /// </summary>
        protected override void OnCancel()
        {
            base.OnCancel();

            Area.Clear();

            Before = null;
            After = null;
        }

        protected override AuditPacket GetEvent()
        {
            // AreEqual below is the equality test that Compare is given for entry states.
            var changes = Compare(Before, After, AreEqual);

            // Loops over a copy because the body reassigns and removes Area keys. Example: with
            // Area {L1:{E1,E2}, L2:{E3}}, a change for E1, no entry errors and link errors on L2,
            // L1 becomes [E1] and L2 stays with an empty set; a link with neither changes nor
            // errors is removed.
            foreach (var (linkId, entries) in Area.ToArray())
            {
                var version = entries.Where(changes.ContainsKey).Union(entries.Where(EntryErrors.Contains)).ToArray();

                if (version.Any())
                {
                    Area[linkId] = version;
                }
                else if (LinkErrors[linkId].Any())
                {
                    Area[linkId].Clear();
                }
                else
                {
                    Area.Remove(linkId);
                }
            }

            return new ModificationPacket(Session)
            {
                Context = this,
                Fault = Fault,
                Changes = changes,
            };

            // Compares field by field; quantity bounds use exact double equality, so any
            // difference in a bound counts as a modification.
            static bool AreEqual(LinkEntry x, LinkEntry y)
            {
                if (x.Discrete != y.Discrete)
                {
                    return false;
                }

                if (x.Key != y.Key)
                {
                    return false;
                }

                if (x.FamilyKey != y.FamilyKey)
                {
                    return false;
                }

                (double Minimum, double Maximum) qx = x.Quantity;
                (double Minimum, double Maximum) qy = y.Quantity;

                if (qx.Minimum != qy.Minimum)
                {
                    return false;
                }

                if (qx.Maximum != qy.Maximum)
                {
                    return false;
                }

                if (!AreEqual(x.CadProperties, y.CadProperties))
                {
                    return false;
                }

                return true;

                // Two missing CAD blocks count as equal and one missing block counts as different.
                // Placements are compared by passing their string forms to PdmMatrix4x4.Compare,
                // with null for a missing placement.
                static bool AreEqual(CadProperties c, CadProperties d)
                {
                    if (c == null && d == null)
                    {
                        return true;
                    }

                    if (c == null || d == null)
                    {
                        return false;
                    }

                    if (c.Key != d.Key)
                    {
                        return false;
                    }

                    if (!PdmMatrix4x4.Compare(c.Placement?.ToString(), d.Placement?.ToString()))
                    {
                        return false;
                    }

                    return true;
                }
            }
        }
    }

    /// <summary>
    /// Scope for operations addressed by link: it snapshots every entry under the given links, not
    /// only the entries touched.
    /// </summary>
    public sealed class LinkScope : ScopeBase
    {
        /// <summary>
        /// Must be set before creation, because OnCreate cancels the scope when this is empty.
        /// </summary>
        internal IReadOnlyCollection<LinkId> Links { get; set; }

        /// <summary>
        /// Records no errors from its input and only confirms; the next overload does the same.
        /// </summary>
        public void Commit(IEnumerable<DtoPROC_AddLinkEntry> a)
        {
            Confirm();
        }

        public void Commit(IEnumerable<MainSystem.EditObjectSystem.CreatedLinkEntry> a)
        {
            Confirm();
        }

        public void Commit(IEnumerable<DtoPROC_MoveLinkEntries> results)
        {
            EntryErrors = ExtractErrors(
                results,
                x => LinkEntryId.Create(x._ID_LINKENTRY),
                x => (x._ERROR_CODE, x._ERROR_MESSAGE)
                );

            Confirm();
        }

        public void Commit(IEnumerable<DtoPROC_AddLinkEntries2> results)
        {
            // Rows without an entry id report a failure of the link itself and go to LinkErrors
            // keyed by link; rows with an entry id go to EntryErrors keyed by entry.
            LinkErrors = ExtractErrors(
                results
                    .Where(x => !x._ID_LINKENTRY.HasValue),
                x => LinkId.Create(x._ID_LINK),
                x => (x._ERRCODE, x._ERRMSG)
                );

            EntryErrors = ExtractErrors(
                results
                    .Where(x => x._ID_LINKENTRY.HasValue),
                x => LinkEntryId.Create((int)x._ID_LINKENTRY),
                x => (x._ERRCODE, x._ERRMSG)
                );

            Confirm();
        }

        protected override void ResolveInitialState()
        {
            // Loads type, parent and child for each requested link, with the id values passed
            // through ConvertEx.ToBigEndian. FetchEntries loads entries for these keys, so this
            // must be assigned before Before is read. ToDictionary throws if a link id comes back
            // twice.
            ResolvedLinks = DbLoodsmanSession
                .PROC_GetLinksObjectsInfo(Database, ConvertEx.ToBigEndian(Links.Select(x => x.Value).ToArray()), Result.List)
                .ToDictionary(
                    x => LinkId.Create(x._LINK_ID),
                    x => new Link
                    {
                        Type = x._LINKTYPE,
                        Source = new(x._PARENT_ID, x._PARENT_TYPE, x._PARENT_PRODUCT, x._PARENT_VERSION),
                        Target = new(x._CHILD_ID, x._CHILD_TYPE, x._CHILD_PRODUCT, x._CHILD_VERSION)
                    }
                );

            Before = ReadState(
                FetchEntries()
                );
        }

        protected override void ResolveModifiedState()
        {
            // Reuses the ResolvedLinks from the initial state, so the after snapshot covers the
            // same links.
            After = ReadState(
                FetchEntries()
                );
        }

        protected override void OnCreate()
        {
            base.OnCreate();

            // With no links there is nothing to audit, so the scope cancels itself.
            if (!Links.Any())
            {
                Cancel();

                return;
            }
        }

        protected override void OnCancel()
        {
            base.OnCancel();

            Links = null;
        }

        private IReadOnlyCollection<DtoDA_GetLinkEntriesToCompareObjects> FetchEntries()
        {
            // The entry query below receives only the session LockId and no link ids, so it relies
            // on this LoadLinkIds call running first on the same Database.
            ObjectInfoSystem.LoadLinkIds(
                Database,
                ResolvedLinks.Keys.Select(x => x.Value));

            var result = DbLoodsmanSession.DA_GetLinkEntriesToCompareObjects(Database, Session.LockId, Result.List);

            foreach (var row in result)
            {
                var linkId = LinkId.Create(row._ID_LINK);

                // Sets are created the first time a link appears and are shared by both fetches;
                // the HashSet drops ids seen twice.
                if (!Area.TryGetValue(linkId, out var entries))
                {
                    entries = new HashSet<LinkEntryId>();

                    Area.Add(linkId, entries);
                }

                entries.Add(LinkEntryId.Create(row._ID_LINKENTRY));
            }

            return result;
        }

        private static IReadOnlyDictionary<LinkEntryId, LinkEntry> ReadState(IReadOnlyCollection<DtoDA_GetLinkEntriesToCompareObjects> entries)
        {
            // ToDictionary throws on a repeated entry id. Convert.ToBoolean of _KIND sets
            // Discrete, which chooses DiscreteEntry or GenericEntry output and is checked first in
            // AreEqual.
            return entries
                .ToDictionary(
                    x => LinkEntryId.Create(x._ID_LINKENTRY),
                    x => new LinkEntry
                    {
                        Discrete = Convert.ToBoolean(x._KIND),
                        Key = x._GUID,
                        FamilyKey = x._FAMILY_KEY,
                        Quantity = (x._MIN_QUANTITY, x._MAX_QUANTITY),
                        CadProperties = ReadCadProperties(x)
                    }
                );
        }

        /// <summary>
        /// Blank or whitespace-only columns count as missing. If both are missing the result is
        /// null and no CAD element is written; if only the key is missing, Key is null and the
        /// placement is still parsed.
        /// </summary>
        internal static CadProperties ReadCadProperties(DtoDA_GetLinkEntriesToCompareObjects row)
        {
            var hasKey = !string.IsNullOrWhiteSpace(row._CAD_KEY);
            var hasPlacement = !string.IsNullOrWhiteSpace(row._CAD_PLACEMENT);

            if (!hasKey && !hasPlacement)
            {
                return null;
            }

            return new CadProperties
            {
                Key = hasKey ? row._CAD_KEY : null,
                Placement = hasPlacement ? new PdmMatrix4x4(row._CAD_PLACEMENT) : null
            };
        }
    }

    /// <summary>
    /// Scope for operations addressed by entry id: only the listed entries are snapshot, and their
    /// links are read from the same rows.
    /// </summary>
    public class EntryScope : ScopeBase
    {
        internal IReadOnlyCollection<LinkEntryId> Entries { get; set; }

        /// <summary>
        /// Each Commit overload of this scope maps its result rows into EntryErrors by entry id and
        /// then confirms; only the column names differ.
        /// </summary>
        public void Commit(IEnumerable<DtoPROC_DeleteLinkEntries> results)
        {
            EntryErrors = ExtractErrors(
                results,
                x => LinkEntryId.Create(x._ID_LINKENTRY),
                x => (x._ERROR_CODE, x._ERROR_MESSAGE)
                );

            Confirm();
        }

        public void Commit(IEnumerable<DtoPROC_MoveLinkEntries> results)
        {
            EntryErrors = ExtractErrors(
                results,
                x => LinkEntryId.Create(x._ID_LINKENTRY),
                x => (x._ERROR_CODE, x._ERROR_MESSAGE)
                );

            Confirm();
        }

        public void Commit(IEnumerable<DtoPROC_DeleteLinkEntries2> results)
        {
            EntryErrors = ExtractErrors(
                results,
                x => LinkEntryId.Create(x._ID_LINKENTRY),
                x => (x._ERRCODE, x._ERRMSG)
                );

            Confirm();
        }

        public void Commit(IEnumerable<DtoPROC_UpdateLinkEntries2> results)
        {
            EntryErrors = ExtractErrors(
                results,
                x => LinkEntryId.Create(x._ID_LINKENTRY),
                x => (x._ERRCODE, x._ERRMSG)
                );

            Confirm();
        }

        protected override void ResolveInitialState()
        {
            var entries = FetchEntries(Entries);

            // Links are read only here; ResolveModifiedState refetches entries alone, so
            // ResolvedLinks keeps the initial state's links.
            ResolvedLinks = ReadLinks(entries);

            Before = ReadEntries(entries);
        }

        protected override void ResolveModifiedState()
        {
            var entries = FetchEntries(Entries);

            After = ReadEntries(entries);
        }

        protected override void OnCreate()
        {
            base.OnCreate();

            if (!Entries.Any())
            {
                Cancel();

                return;
            }
        }

        protected override void OnCancel()
        {
            base.OnCancel();

            this.Entries = null;
        }

        /// <summary>
        /// Adds each returned row's link and entry to Area and returns the rows unchanged, so both
        /// snapshots add to the reporting area.
        /// </summary>
        protected override IReadOnlyCollection<DtoAudit_GetLinkEntries> FetchEntries(IEnumerable<LinkEntryId> entries)
        {
            var result = base.FetchEntries(entries);

            foreach (var row in result)
            {
                var linkId = LinkId.Create(row._LINK_ID);

                if (!Area.TryGetValue(linkId, out var items))
                {
                    items = new HashSet<LinkEntryId>();

                    Area.Add(linkId, items);
                }

                items.Add(LinkEntryId.Create(row._ENTRY_ID));
            }

            return result;
        }
    }
}
