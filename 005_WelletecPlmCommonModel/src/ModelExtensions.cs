/*
 * Shortcuts that create a link or a link entry and fill its TYPE, CADKEY and CADPLACEMENT
 * attributes in one call, plus an ordinal case-insensitive string comparison.
 */
namespace Welletec.Plm.CommonModel
{
    public static class ModelExtensions
    {
        public static MLink AddLink(this MObject parent, MObject child, string linkType)
        {
            MLink link = parent.AddLink(child);
            link.Type = linkType;
            return link;
        }

        public static LinkEntry AddEntry(this MLink link, string CadKey, string CadPlacement)
        {
            LinkEntry entry = link.AddEntry();
            entry.CadKey = CadKey;
            entry["CADPLACEMENT"] = CadPlacement;
            return entry;
        }

        /// <summary>
        /// Called on first, so a null first throws NullReferenceException, while a null second
        /// gives false.
        /// </summary>
        internal static bool EqualsIgnoreCase(this string first, string second)
        {
            return first.Equals(second, StringComparison.OrdinalIgnoreCase);
        }
    }
}
