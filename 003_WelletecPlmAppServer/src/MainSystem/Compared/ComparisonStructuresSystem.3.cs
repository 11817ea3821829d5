/*
 * Converts comparison enums to display labels, maps rows of a dynamic-tree query result into typed
 * GetDynamicTree records, and classifies how two link entries relate by CAD key and placement. It
 * also declares small holder types for placement and composition checks, and a helper that reports
 * a structural link lacking discrete entries. Every method shown is static and reads only its
 * arguments, so there is no shared state and no required call order.
 */
using System.Data;
using Welletec.Plm.AppServer.Contracts;
using Welletec.Plm.AppServer.Core;
using Welletec.Plm.AppServer.Core.Repository;
using Welletec.Plm.AppServer.MainSystem.Compared.CompareModels;
using Welletec.Plm.AppServer.MainSystem.Compared.CompareResult;
using Welletec.Plm.AppServer.MainSystem.Compared.Model;
using Welletec.Plm.AppServer.Metadata;
using Welletec.Plm.Common.DataTableBuilder;
using Welletec.Plm.Common.Extensions;
using Welletec.Plm.Common.Models.PrimitiveExtensions;
using Welletec.Plm.DbAccess.MetadataAccess.SpxCalls.MetadataAccess;
using Welletec.Plm.DbAccess.SpxCalls.ObjectAccess;
using Welletec.Plm.AppServer.Replication.Get;
using Welletec.Plm.AppServer.Common.Models;
using Welletec.Plm.AppServer.Extensions;

namespace Welletec.Plm.AppServer.MainSystem.Compared;

internal partial class ComparisonStructuresSystem : ServiceComponentBase, IComparisonStructuresContract
{
    /// <summary>
    /// Maps each EntryCompareStatus member to a fixed English label. Any value without a case falls
    /// to default and throws a plain Exception naming the status, so a new enum member needs its
    /// own case here.
    /// </summary>
    private static string GetEntryPlacementCompareStatus(EntryCompareStatus status)
    {
        switch (status)
        {
            case EntryCompareStatus.csUnknown:
                return "Unknown";
            case EntryCompareStatus.csIdentity:
                return "Ident";
            case EntryCompareStatus.csDiffCadKey:
                return "Different CadKey";
            case EntryCompareStatus.csUnknownCadKey:
                return "Unknown CadKeys";
            case EntryCompareStatus.csDiffCadPlacement:
                return "Different CadPlacement";
            case EntryCompareStatus.csPlacementMatches:
                return "CadPlacement matches";
            default:
                throw new Exception($"Неопределено описание для {status}");
        }
    }

    /// <summary>
    /// Follows the same pattern for PdmLinkEntryStatus; for example, esFamily yields "Family", and
    /// an unlisted value throws.
    /// </summary>
    private static string GetEntryStatus(PdmLinkEntryStatus status)
    {
        switch (status)
        {
            case PdmLinkEntryStatus.esUnknown:
                return "Unknown";
            case PdmLinkEntryStatus.esIdent:
                return "Ident";
            case PdmLinkEntryStatus.esFamily:
                return "Family";
            case PdmLinkEntryStatus.esNew:
                return "New";
            case PdmLinkEntryStatus.esDeleted:
                return "Deleted";
            default:
                throw new Exception($"Неопределено описание для {status}");
        }
    }

    #region GetDynamicTree
    /// <summary>
    /// Builds one GetDynamicTree per row, in table order, and materializes the list at once. A
    /// column absent from the table makes Field throw. _OWNER_ID, _ID_LOCK and _LINK_ORDER are read
    /// as nullable ints. The other int, bool and DateTime columns read with Field need a non-null
    /// value, while ConvertField handles _IS_DOCUMENT, _LINK_DIRECTION and the quantities.
    /// </summary>
    internal static List<GetDynamicTree> ParseDynamicTree(DataTable dynamicTreeTable)
    {
        return dynamicTreeTable.AsEnumerable().Select(row => new GetDynamicTree
        {
            _LINK_ID = row.Field<int>("_LINK_ID"),
            _MAIN_ID = row.Field<int>("_MAIN_ID"),
            _PRODUCT = row.Field<string>("_PRODUCT"),
            _TYPE_ID = row.Field<int>("_TYPE_ID"),
            _TYPE_NAME = row.Field<string>("_TYPE_NAME"),
            _IS_DOCUMENT = row.ConvertField<bool>("_IS_DOCUMENT"),
            _VERSION_ID = row.Field<int>("_VERSION_ID"),
            _ID_STATE = row.Field<int>("_ID_STATE"),
            _STATE_NAME = row.Field<string>("_STATE_NAME"),
            _VERSION = row.Field<string>("_VERSION"),
            _DATEOFCREATE = row.Field<DateTime>("_DATEOFCREATE"),
            _MODIFIED = row.Field<DateTime>("_MODIFIED"),
            _OWNER_ID = row.Field<int?>("_OWNER_ID"),
            _LINK_TYPE_ID = row.Field<int>("_LINK_TYPE_ID"),
            _LINKED_VERSION_ID = row.Field<int>("_LINKED_VERSION_ID"),
            _ID_LOCK = row.Field<int?>("_ID_LOCK"),
            _ACCESSLEVEL = row.Field<int>("_ACCESSLEVEL"),
            _LINK_DIRECTION = row.ConvertField<int>("_LINK_DIRECTION"),
            _MIN_QUANTITY = row.ConvertField<double?>("_MIN_QUANTITY"),
            _MAX_QUANTITY = row.ConvertField<double?>("_MAX_QUANTITY"),
            _ID_MEASURE = row.Field<string>("_ID_MEASURE"),
            _ID_UNIT = row.Field<string>("_ID_UNIT"),
            _UNIT = row.Field<string>("_UNIT"),
            _MEASURE = row.Field<string>("_MEASURE"),
            _PASSED = row.Field<bool>("_PASSED"),
            _LINK_ORDER = row.Field<int?>("_LINK_ORDER")
        }).ToList();
    }
    #endregion
    #region CompareEntryPlacement

    /// <summary>
    /// A missing CadKey on either side returns csUnknownCadKey before any key or placement is
    /// compared. Placement is checked only when the keys are equal. For example, keys "A" and "A"
    /// with equal placements give csPlacementMatches, while keys "A" and "B" give csDiffCadKey
    /// whatever the placements are.
    /// </summary>
    internal static EntryCompareStatus CompareEntryPlacement(PdmLinkEntry entry, PdmLinkEntry analogEntry)
    {
        if (entry.CadKey.IsNullOrEmpty() || analogEntry.CadKey.IsNullOrEmpty())
            return EntryCompareStatus.csUnknownCadKey;

        if (entry.CadKey.Equals(analogEntry.CadKey))
        {
            if (entry.CadPlacement.Equals(analogEntry.CadPlacement))
                return EntryCompareStatus.csPlacementMatches;

            return EntryCompareStatus.csDiffCadPlacement;
        }

        return EntryCompareStatus.csDiffCadKey;
    }

    #endregion

    #region CheckStructuralLinkComposition

    /// <summary>
    /// Pairs an entry with its absolute placement matrix and the chain of entries that leads to it.
    /// EntryPath starts as an empty list, so entries can be appended without a null check.
    /// </summary>
    private class EntryAbsPlacement
    {
        public PdmLinkEntry Entry;
        public PdmMatrix4x4 AbsPlacement;
        public List<PdmLinkEntry> EntryPath = new List<PdmLinkEntry>();
    }

    /// <summary>
    /// Pairs a parent object id with the id of the link that reaches it.
    /// </summary>
    internal class ParentNode
    {
        public int ParentId;
        public int LinkId;
    }

    /// <summary>
    /// Groups the parent, child, link and quantity of one composition instance so they can be
    /// compared together.
    /// </summary>
    internal class CompareCompositionInstance
    {
        public PdmObject Parent;
        public PdmObject Child;
        public PdmLink Link;
        public QuanityValue Quanity;
    }
    #endregion

    #region GetEntryAbsPlacement

    /// <summary>
    /// Returns the message only when the link is structural but has no presence entries. Any other
    /// combination returns string.Empty.
    /// </summary>
    internal static string GetMissingEntriesMessage(PdmLink link)
    {
        if (link.IsStructural && !link.IsPresenceEntries)
            return "Отсутствуют дискретные вхождения";

        return string.Empty;
    }
    #endregion
}
