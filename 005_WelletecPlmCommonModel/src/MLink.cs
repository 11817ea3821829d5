/*
 * Directed connection from a parent MObject to a child MObject that carries its own attributes and
 * an ordered list of LinkEntry items. MObject.AddLink builds it and registers it on both objects,
 * and Type and Inverse read and write the TYPE and INVERSE attributes.
 */
using System.Diagnostics;

namespace Welletec.Plm.CommonModel
{
    [DebuggerDisplay("{Type}")]
    public class MLink
    {
        public PropertyCollection Properties { get; } = new PropertyCollection();

        /// <summary>
        /// AddEntry appends here, and ModelWriter writes entries in this order.
        /// </summary>
        public List<LinkEntry> Entries = new List<LinkEntry>();

        internal MLink(MObject parent, MObject child)
        {
            Parent = parent;
            Child = child;
        }

        ///<summary>
        ///Родительский объект
        ///</summary>
        public MObject Parent { get; }

        ///<summary>
        ///Дочерний объект
        ///</summary>
        public MObject Child { get; }

        ///<summary>
        ///Присоединенные данные
        ///</summary>
        public object AttachedData { get; set; }

        #region атрибуты:

        ///<summary>
        ///Добавить атрибут
        ///</summary>
        public void Add(string attributeName, string attributeValue) => Properties.Add(attributeName, attributeValue);
        public void Add(Property property) => Properties.Add(property);
        public void AddRange(IEnumerable<Property> properties) => Properties.AddRange(properties);
        public string this[string attributeName]
        {
            get { return Properties[attributeName]?.Value; }
            // Replaces the whole property, so ReadOnly, Mandatory, unit and blob settings of an
            // existing one are lost.
            set { Properties.Add(attributeName, value); }
        }

        ///<summary>
        ///Тип связи
        ///</summary>
        public string Type
        {
            get { return this["TYPE"]; }
            set { this["TYPE"] = value; }
        }

        ///<summary>
        ///Инвертированная связь
        ///</summary>
        public bool Inverse
        {
            // The literal comes first, so a missing attribute (null) reads as false, and "true" in
            // any letter case reads as true.
            get { return ModelExtensions.EqualsIgnoreCase("TRUE", this["INVERSE"]); }
            set { this["INVERSE"] = value ? "TRUE" : "FALSE"; }
        }
        #endregion
        /// <summary>
        /// These values sit outside Properties, so ModelWriter does not store them.
        /// </summary>
        public double MinQuantityInDb { get; set; }
        public double MaxQuantityInDb { get; set; }

        public LinkEntry AddEntry()
        {
            var entry = new LinkEntry(this);
            Entries.Add(entry);
            return entry;
        }

        /// <summary>
        /// Stores the quantities as attribute text: Min goes into QUANTITY_MIN and Max into
        /// QUANTITY, the name that CommonModelNames.QUANTITY_MAX holds.
        /// </summary>
        public LinkEntry AddEntry(int id, string plmKey, string familyKey, string CadKey, string CadPlacement, double MinQuantity, double MaxQuantity)
        {
            LinkEntry entry = AddEntry();
            entry.Id = id;
            entry["PLMKEY"] = plmKey;
            entry["FAMILYKEY"] = familyKey;
            entry.CadKey = CadKey;
            entry["CADPLACEMENT"] = CadPlacement;
            entry["QUANTITY_MIN"] = MinQuantity.ToString();
            entry["QUANTITY"] = MaxQuantity.ToString();
            return entry;
        }
    }
}
