/*
 * Builds an audit record of changed attribute values on link entries and writes it as XML. The
 * nested Scope receives the requested Attributes and cancels itself if that set is empty.
 * ResolveInitialState reads link and entry details plus the before values, and
 * ResolveModifiedState reads the after values. Commit takes per-attribute errors from the stored
 * procedure results. GetEvent compares before and after, trims Area to the links and attributes
 * worth reporting, and hands the scope to a new packet as Context. WriteBody walks that trimmed
 * Area, grouping attributes by entry under each link.
 */
using Welletec.Plm.AppServer.Audit.Model.Common;
using Welletec.Plm.AppServer.Audit.Model.Effectivity.Entries;
using Welletec.Plm.AppServer.Service;
using Welletec.Plm.DbAccess;
using System.Data.Common;
using System.Xml;

namespace Welletec.Plm.AppServer.Audit.Model.Effectivity.Entries
{
    internal sealed class AttributeModificationPacket : ModificationEvent
    {
        /// <summary>
        /// The Scope that built this packet; its Area, resolved links and entries, and error
        /// lookups drive everything WriteBody emits.
        /// </summary>
        public required Scope Context { get; init; }
        /// <summary>
        /// Set from GetEvent's comparison of text values. WriteBody checks this before
        /// BinaryValueChanges, so an attribute present in both is written only as a text change.
        /// </summary>
        public required IReadOnlyDictionary<AttributeKey, ValueChange<AttributeValue>> ValueChanges { get; init; }
        public required IReadOnlyDictionary<AttributeKey, ValueChange<AttributeBinaryValue>> BinaryValueChanges { get; init; }

        public AttributeModificationPacket(ClientSession session)
            : base(session) { }

        protected override void WriteBody(XmlWriter w)
        {
            base.WriteBody(w);

            // GetEvent has already trimmed Area, so each link here has changed attributes, entry
            // errors or link errors.
            foreach (var (link, attributes) in Context.Area)
            {
                // A link that could not be resolved has no type, source or target to show, so only
                // its id and errors are written and its attributes are skipped.
                if (!Context.ResolvedLinks.TryGetValue(link, out var resolvedLink))
                {
                    w.WriteStartElement("InvalidLink");
                    WriteAttribute(w, "id", link.ToString());
                    Write(w, "Errors", Context.LinkErrors[link]);
                    w.WriteEndElement();

                    continue;
                }

                w.WriteStartElement("Link");

                WriteAttribute(w, "id", link.ToString());
                WriteAttribute(w, "type", resolvedLink.Type);

                Write(w, "Source", resolvedLink.Source);
                Write(w, "Target", resolvedLink.Target);

                // Empty when GetEvent kept the link only for its own errors; then no Entries
                // element is written.
                if (attributes.Any())
                {
                    w.WriteStartElement("Entries");

                    foreach (var byEntry in attributes.GroupBy(x => x.Entry))
                    {
                        if (Context.ResolvedEntries.TryGetValue(byEntry.Key, out var resolvedEntry))
                        {
                            // This element and InvalidEntry in the else branch are both closed by
                            // the single WriteEndElement after the if/else.
                            w.WriteStartElement(resolvedEntry.Discrete
                                ? "DiscreteEntry"
                                : "GenericEntry");

                            WriteAttribute(w, "id", byEntry.Key.ToString());
                            WriteAttribute(w, "plmKey", resolvedEntry.Key.ToString());
                            WriteAttribute(w, "familyKey", resolvedEntry.FamilyKey.ToString());

                            w.WriteStartElement("Attributes");

                            // A text change is looked up first, then a binary change, then
                            // attribute errors.
                            foreach (var byAttribute in byEntry)
                            {
                                if (ValueChanges.TryGetValue(byAttribute, out var identicalValueChange))
                                {
                                    Write(w, byAttribute, identicalValueChange, Write);
                                }
                                else if (BinaryValueChanges.TryGetValue(byAttribute, out var binaryValueChange))
                                {
                                    Write(w, byAttribute, binaryValueChange, Write);
                                }
                                else if (Context.AttributeErrors[byAttribute].Any())
                                {
                                    w.WriteStartElement("InvalidAttribute");
                                    WriteAttribute(w, "name", byAttribute.Name.Value);
                                    Write(w, "Errors", Context.AttributeErrors[byAttribute]);
                                    w.WriteEndElement();
                                }
                            }

                            w.WriteEndElement();

                            // Entry errors go inside the entry element, after its Attributes.
                            Write(w, "Errors", Context.EntryErrors[byEntry.Key]);
                        }
                        else
                        {
                            w.WriteStartElement("InvalidEntry");
                            WriteAttribute(w, "id", byEntry.Key.ToString());
                            Write(w, "Errors", Context.EntryErrors[byEntry.Key]);
                        }

                        w.WriteEndElement();
                    }

                    w.WriteEndElement();
                }

                // Link errors come last inside Link, after Entries.
                Write(w, "Errors", Context.LinkErrors[link]);

                w.WriteEndElement();
            }
        }

        /// <summary>
        /// Writes one change, using the given writer for each side; a null change writes nothing.
        /// Add shows only After and Remove only Before, while Modify shows both, wrapped in Before
        /// and After.
        /// </summary>
        private static void Write<TValue>(XmlWriter w, AttributeKey attribute, ValueChange<TValue> change, Action<XmlWriter, AttributeKey, TValue> writer)
        {
            if (change == null)
                return;

            switch (change.Operation)
            {
                case AddRemoveModifyAccessType.Add:
                    w.WriteStartElement("Added");
                    writer(w, attribute, change.After);
                    w.WriteEndElement();
                    break;

                case AddRemoveModifyAccessType.Remove:
                    w.WriteStartElement("Removed");
                    writer(w, attribute, change.Before);
                    w.WriteEndElement();
                    break;

                case AddRemoveModifyAccessType.Modify:
                    w.WriteStartElement("Modified");

                    w.WriteStartElement("Before");
                    writer(w, attribute, change.Before);
                    w.WriteEndElement();

                    w.WriteStartElement("After");
                    writer(w, attribute, change.After);
                    w.WriteEndElement();

                    w.WriteEndElement();
                    break;

                // An unrecognised operation is still written as Unknown with both sides. The
                // exception then stops WriteBody, leaving the enclosing elements open.
                default:
                    w.WriteStartElement("Unknown");
                    WriteAttribute(w, "change", change.Operation);

                    w.WriteStartElement("Before");
                    writer(w, attribute, change.Before);
                    w.WriteEndElement();

                    w.WriteStartElement("After");
                    writer(w, attribute, change.After);
                    w.WriteEndElement();

                    w.WriteEndElement(); // Unknown

                    throw new NotImplementedException(change.Operation.ToString());
            }
        }

        /// <summary>
        /// Writes one side of a text change. The attribute's errors are repeated inside each side,
        /// so a Modify lists them twice. The outer Value element wraps the inner Value element
        /// written by the static overload.
        /// </summary>
        private void Write(XmlWriter w, AttributeKey attribute, AttributeValue value)
        {
            w.WriteStartElement("Attribute");
            WriteAttribute(w, "name", attribute.Name.Value);

            w.WriteStartElement("Value");
            Write(w, value);
            w.WriteEndElement();

            Write(w, "Errors", Context.AttributeErrors[attribute]);

            w.WriteEndElement(); // Attribute
        }

        /// <summary>
        /// Same layout as the text overload, except that the inner element is BinaryValue.
        /// </summary>
        private void Write(XmlWriter w, AttributeKey attribute, AttributeBinaryValue value)
        {
            w.WriteStartElement("Attribute");
            WriteAttribute(w, "name", attribute.Name.Value);

            w.WriteStartElement("Value");
            Write(w, value);
            w.WriteEndElement();

            Write(w, "Errors", Context.AttributeErrors[attribute]);

            w.WriteEndElement(); // Attribute
        }

        private static void Write(XmlWriter w, AttributeValue value)
        {
            w.WriteStartElement("Value");

            WriteAttribute(w, "value", value.Value);

            // The unit is omitted when it is null, empty or whitespace.
            if (!string.IsNullOrWhiteSpace(value.Unit))
            {
                WriteAttribute(w, "unit", value.Unit);
            }

            w.WriteEndElement(); // Value
        }

        private static void Write(XmlWriter w, AttributeBinaryValue value)
        {
            w.WriteStartElement("BinaryValue");

            // Only the length and checksum are written, never the bytes themselves.
            WriteAttribute(w, "length", value.Length);

            if (!string.IsNullOrWhiteSpace(value.Checksum))
            {
                WriteAttribute(w, "checksum", value.Checksum);
            }

            w.WriteEndElement(); // BinaryValue
        }

        internal class Scope : EventScope
        {
            /// <summary>
            /// Maps each link id to the attribute keys found under it. Fetch adds every row it
            /// reads, including attributes outside Attributes, and GetEvent trims the map to what
            /// gets reported.
            /// </summary>
            internal Dictionary<LinkId, ICollection<AttributeKey>> Area { get; } = [];

            /// <summary>
            /// The requested attributes. This must be set before creation, because OnCreate and
            /// ResolveInitialState read it and Fetch filters both value dictionaries by it.
            /// </summary>
            internal IReadOnlyCollection<AttributeKey> Attributes { get; set; }

            /// <summary>
            /// Starts as an empty lookup, so indexing it before Commit yields no errors instead of
            /// failing; an ILookup returns an empty sequence for a missing key.
            /// </summary>
            internal ILookup<AttributeKey, PdmError> AttributeErrors { get; private set; } = CreateEmptyLookup<AttributeKey, PdmError>();

            internal IReadOnlyDictionary<LinkEntryId, LinkEntry> ResolvedEntries { get; private set; }

            internal IReadOnlyDictionary<AttributeKey, AttributeValue> BeforeValues { get; private set; }

            internal IReadOnlyDictionary<AttributeKey, AttributeValue> AfterValues { get; private set; }

            internal IReadOnlyDictionary<AttributeKey, AttributeBinaryValue> BeforeBinaryValues { get; private set; }

            internal IReadOnlyDictionary<AttributeKey, AttributeBinaryValue> AfterBinaryValues { get; private set; }

            /// <summary>
            /// Turns the set procedure's result rows into the attribute error lookup, keyed by
            /// entry id and attribute name; a blank name gives a key whose Name is null. It then
            /// confirms the scope.
            /// </summary>
            public void Commit(IEnumerable<DtoPROC_SetLinkEntryAttributeValues2> results)
            {
                AttributeErrors = ExtractErrors(results,
                    x => new AttributeKey
                    {
                        Entry = LinkEntryId.Create(x._ID_LINKENTRY),
                        Name = string.IsNullOrWhiteSpace(x._ATTR_NAME) ? null : new AttributeName(x._ATTR_NAME)
                    },
                    x => (x._ERRCODE, x._ERRMSG));

                Confirm();
            }

            /// <summary>
            /// Uses the same mapping as the set overload, applied to the delete procedure's rows.
            /// </summary>
            public void Commit(IEnumerable<DtoPROC_DeleteLinkEntryAttributeValues2> results)
            {
                AttributeErrors = ExtractErrors(results,
                    x => new AttributeKey
                    {
                        Entry = LinkEntryId.Create(x._ID_LINKENTRY),
                        Name = string.IsNullOrWhiteSpace(x._ATTR_NAME) ? null : new AttributeName(x._ATTR_NAME)
                    },
                    x => (x._ERRCODE, x._ERRMSG));

                Confirm();
            }

            protected override void ResolveInitialState()
            {
                // Links and entries are read once, from the entries of the requested attributes.
                // ResolvedLinks must be set before Fetch, which loads its keys.
                var entries = FetchEntries(Attributes.Select(x => x.Entry));

                ResolvedLinks = ReadLinks(entries);
                ResolvedEntries = ReadEntries(entries);

                Fetch(
                    out var values,
                    out var binaryValues);

                BeforeValues = values;
                BeforeBinaryValues = binaryValues;
            }

            /// <summary>
            /// Reuses ResolvedLinks from ResolveInitialState, so that step must have run first.
            /// </summary>
            protected override void ResolveModifiedState()
            {
                Fetch(
                    out var values,
                    out var binaryValues);

                AfterValues = values;
                AfterBinaryValues = binaryValues;
            }

            protected override void OnCreate()
            {
                base.OnCreate();

                // With nothing requested there is nothing to audit, so the scope cancels itself.
                if (!Attributes.Any())
                {
                    Cancel();
                    return;
                }
            }

            /// <summary>
            /// Drops the fetched values, the request and the errors; Area and ResolvedEntries are
            /// not cleared here.
            /// </summary>
            protected override void OnCancel()
            {
                base.OnCancel();

                Attributes = null;
                BeforeValues = null;
                AfterValues = null;
                BeforeBinaryValues = null;
                AfterBinaryValues = null;
                AttributeErrors = null;
            }

            protected override AuditPacket GetEvent()
            {
                var valueChanges = Compare(BeforeValues, AfterValues, AreEqual);
                var binaryValueChanges = Compare(BeforeBinaryValues, AfterBinaryValues, AreEqual);

                // ToArray takes a snapshot because the loop replaces, clears or removes Area
                // entries. For example, if link L holds A and B, only A has a value change and
                // neither entry has errors, Area[L] becomes {A}. If neither changed, L is kept
                // with an empty set only when it has link errors; otherwise it is removed.
                foreach (var (link, attributes) in Area.ToArray())
                {
                    // An attribute is kept if its text or binary value changed, or if its entry
                    // has errors even when the value is unchanged; the HashSet drops duplicates
                    // when more than one applies.
                    var changedAttributes = new HashSet<AttributeKey>(
                        Enumerable.Empty<AttributeKey>().Concat(
                            attributes.Where(valueChanges.ContainsKey)).Concat(
                            attributes.Where(binaryValueChanges.ContainsKey)).Concat(
                            attributes.Where(x => EntryErrors.Contains(x.Entry))));

                    if (changedAttributes.Any())
                    {
                        Area[link] = changedAttributes;
                    }
                    else if (LinkErrors[link].Any())
                    {
                        Area[link].Clear();
                    }
                    else
                    {
                        Area.Remove(link);
                    }
                }

                return new AttributeModificationPacket(Session)
                {
                    Context = this,
                    Fault = Fault,
                    ValueChanges = valueChanges,
                    BinaryValueChanges = binaryValueChanges
                };
            }

            /// <summary>
            /// Reads the current text and image values and returns those belonging to Attributes.
            /// The same method serves both the before and the after snapshot.
            /// </summary>
            private void Fetch(
                out IReadOnlyDictionary<AttributeKey, AttributeValue> values,
                out IReadOnlyDictionary<AttributeKey, AttributeBinaryValue> binaryValues)
            {
                // Loads the resolved link ids before the two queries, which read rows by the
                // session's lock id.
                MainSystem.ObjectInfoSystem.LoadLinkIds(
                    Database,
                    ResolvedLinks.Keys.Select(x => x.Value));

                var valueRows = DbLoodsmanSession.DA_GetLinkEntryAttrValuesToCompareObjects(Database, Session.LockId, Result.List);
                var imageRows = DbLoodsmanSession.DA_GetLinkEntryAttrImageValuesToCompareObjects(Database, Session.LockId, Result.List);

                // ToDictionary throws if a query returns the same entry id and name twice. A blank
                // unit becomes null, matching the blank handling in AreEqual.
                values = valueRows
                    .Select(x => KeyValuePair.Create(
                        AttributeKey.Create(x._ID_LINKENTRY, x._NAME),
                        new AttributeValue
                        {
                            Value = x._VALUE,
                            Unit = string.IsNullOrWhiteSpace(x._ID_UNIT) ? null : x._ID_UNIT
                        }))
                    .Where(x => Attributes.Contains(x.Key))
                    .ToDictionary();

                binaryValues = imageRows
                    .Select(x => KeyValuePair.Create(
                        AttributeKey.Create(x._ID_LINKENTRY, x._NAME),
                        new AttributeBinaryValue
                        {
                            Value = x._IMAGE
                        }))
                    .Where(x => Attributes.Contains(x.Key))
                    .ToDictionary();

                // Every row of both queries adds its attribute under its link, unfiltered by
                // Attributes, so Area gathers links and attributes from both the before and the
                // after reads.
                foreach (var attribute in valueRows
                    .Select(x => (Link: LinkId.Create(x._ID_LINK), Attribute: AttributeKey.Create(x._ID_LINKENTRY, x._NAME)))
                    .Concat(imageRows
                        .Select(x => (Link: LinkId.Create(x._ID_LINK), Attribute: AttributeKey.Create(x._ID_LINKENTRY, x._NAME)))))
                {
                    if (!Area.TryGetValue(attribute.Link, out var attributes))
                    {
                        attributes = new HashSet<AttributeKey>();
                        Area.Add(attribute.Link, attributes);
                    }

                    attributes.Add(attribute.Attribute);
                }
            }

            /// <summary>
            /// Blank values count as empty on both sides; Value is compared case-sensitively and
            /// Unit case-insensitively. For example, 5 with unit mm equals 5 with unit MM, and a
            /// null unit equals a whitespace unit, but abc differs from ABC.
            /// </summary>
            private static bool AreEqual(AttributeValue x, AttributeValue y)
            {
                static string CoalesceEmpty(string value)
                {
                    return string.IsNullOrWhiteSpace(value) ? string.Empty : value;
                }

                if (!string.Equals(CoalesceEmpty(x.Value), CoalesceEmpty(y.Value), StringComparison.Ordinal))
                    return false;

                if (!string.Equals(CoalesceEmpty(x.Unit), CoalesceEmpty(y.Unit), StringComparison.OrdinalIgnoreCase))
                    return false;

                return true;
            }

            /// <summary>
            /// Compares the bytes in order. A null array becomes an empty span, so null and an
            /// empty array are equal.
            /// </summary>
            private static bool AreEqual(AttributeBinaryValue x, AttributeBinaryValue y)
            {
                static bool AreEqual(byte[] a, byte[] b)
                {
                    return a.AsSpan().SequenceEqual(b);
                }

                if (!AreEqual(x.Value, y.Value))
                    return false;

                return true;
            }
        }
    }
}
