/*
 * Holds one entry of a link: a numeric Id and its own attribute bag, with CadKey and PlmKey
 * reading and writing the CADKEY and PLMKEY attributes. Only MLink.AddEntry creates an entry, and
 * it sets the Link back reference.
 */
using System.Diagnostics;

namespace Welletec.Plm.CommonModel
{
    [DebuggerDisplay("{Id}-{CadKey}")]
    public class LinkEntry
    {
        /// <summary>
        /// A plain field outside Properties, so ModelWriter does not write it and an entry read
        /// back has Id 0.
        /// </summary>
        public int Id;

        public PropertyCollection Properties { get; } = new PropertyCollection();

        internal LinkEntry(MLink link) => Link = link;

        public MLink Link { get; }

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
            // Replaces any property of that name with a new one that holds only this value.
            set { Properties.Add(attributeName, value); }
        }

        public string CadKey
        {
            get { return this["CADKEY"]; }
            set { this["CADKEY"] = value; }
        }

        public string PlmKey
        {
            get { return this["PLMKEY"]; }
            set { this["PLMKEY"] = value; }
        }

        #endregion
    }
}
