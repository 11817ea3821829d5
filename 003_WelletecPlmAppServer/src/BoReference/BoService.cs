/*
 * Holds the data shapes of the BO reference code: a column-mapped row of type and link names,
 * three exception types for empty concepts, missing concepts and missing groups, and an
 * XML-serializable preview tree. PreviewBoObjectResult carries one object's identity, attributes,
 * link attributes and links. Each PreviewObjectResultLink nests a child PreviewBoObjectResult, so
 * the tree recurses through Links. Optional numbers use the XmlSerializer XxxSpecified convention,
 * so unset values are left out of the XML instead of being written as 0.
 */
using Welletec.Plm.AppServer.BoReference.Models;
using Welletec.Plm.AppServer.BoReference.Polynom;
using Welletec.Plm.AppServer.Polynom;
using Welletec.Plm.Common;
using Welletec.Plm.Common.Extensions;
using Welletec.Plm.Common.Log;
using System.Linq;
using System.Xml.Serialization;
using Mapping = Welletec.Plm.Common.Mapping;

namespace Welletec.Plm.AppServer.BoReference
{
    /// <summary>
    /// Each property is filled from the column named in its Mapping.Column attribute, and ToString
    /// returns Name, so a list of these displays by name.
    /// </summary>
    internal sealed class TypeInfoMode11
    {
        [Mapping.Column("_TYPE")]
        public string Type { get; set; }
        [Mapping.Column("_Name")]
        public string Name { get; set; }
        [Mapping.Column("_DIRECTION")]
        public int Direction { get; set; }
        [Mapping.Column("_ID_LINKTYPE")]
        public int LinkTypeId { get; set; }
        [Mapping.Column("_INVERSENAME")]
        public string InverseName { get; set; }

        public override string ToString() => Name;
    }

    internal sealed class ConceptIsEmptyException : System.Exception
    {
        public ConceptIsEmptyException(string message)
            : this(message, null) { }

        public ConceptIsEmptyException(string message, System.Exception innerException)
            : base(message, innerException) { }
    }

	internal sealed class ConceptNotFoundException : System.Exception
	{
		/// <summary>
		/// Absolute code of the concept that was not found; only the four-argument constructor sets
		/// it, and every other constructor leaves it null.
		/// </summary>
		public readonly string AbsoluteCode;

		public ConceptNotFoundException()
			: this(null, null) { }
		public ConceptNotFoundException(string message)
			: this(message, null) { }
		public ConceptNotFoundException(string message, System.Exception innerException)
			: base(message, innerException) { }
		public ConceptNotFoundException(string message, string absoluteCode, System.Exception innerException = null)
			: base(message, innerException) { AbsoluteCode = absoluteCode; }
	}

	internal sealed class GroupNotFoundException : System.Exception
    {
        /// <summary>
        /// Set only by the four-argument constructor; null otherwise.
        /// </summary>
        public readonly string Location;

        public GroupNotFoundException()
            : this(null, null) { }
        public GroupNotFoundException(string message)
            : this(message, null) { }
        public GroupNotFoundException(string message, System.Exception innerException)
            : base(message, innerException) { }
        public GroupNotFoundException(string message, string location, System.Exception innerException = null)
            : base(message, innerException) { Location = location; }
    }

    public class PreviewBoObjectResult
    {
        private int _versionIdField;
        private int? _stateBindingRuleId;
        private int? _checkoutWhereObjectWasDeleted;

        public int VersionId
        {
            get => _versionIdField;
            // Assigning any value, including 0, marks VersionId as specified so XmlSerializer
            // writes it; a fresh instance omits VersionId until it is set.
            set
            {
                _versionIdField = value;
                VersionIdSpecified = true;
            }
        }

        [XmlIgnore]
        public bool VersionIdSpecified { get; set; }

        public int TypeBindingRuleId { get; set; }

        public string Type { get; set; }

        public string Product { get; set; }

        public string Version { get; set; }

        public string State { get; set; }

        public int StateBindingRuleId
        {
            // The getter throws InvalidOperationException while unset, so
            // StateBindingRuleIdSpecified must be checked first; it turns true only after a set.
            // CheckoutWhereObjectWasDeleted below works the same way.
            get => _stateBindingRuleId.Value;
            set => _stateBindingRuleId = value;
        }

        [XmlIgnore]
        public bool StateBindingRuleIdSpecified => _stateBindingRuleId.HasValue;

        public int CheckoutWhereObjectWasDeleted
        {
            get => _checkoutWhereObjectWasDeleted.Value;
            set => _checkoutWhereObjectWasDeleted = value;
        }

        [XmlIgnore]
        public bool CheckoutWhereObjectWasDeletedSpecified => _checkoutWhereObjectWasDeleted.HasValue;

        public string Location { get; set; }

        [XmlArrayItem(ElementName = "Attribute")]
        public PreviewObjectResultAttribute[] Attributes { get; set; }

        [XmlArrayItem(ElementName = "LinkAttribute")]
        public PreviewObjectResultLinkAttribute[] LinkAttributes { get; set; }

        /// <summary>
        /// False for both null and empty arrays, so an empty Attributes array is left out of the
        /// XML rather than written as an empty element.
        /// </summary>
        [XmlIgnore]
        public bool AttributesSpecified => Attributes != null && Attributes.Length > 0;

        [XmlArrayItem(ElementName = "Link")]
        public PreviewObjectResultLink[] Links { get; set; }

        [XmlIgnore]
        public bool LinksSpecified => Links != null && Links.Length > 0;

        /// <summary>
        /// MemberwiseClone makes a shallow copy: the clone shares the Attributes and LinkAttributes
        /// arrays with the original, and only the clone's Links is cleared, so the original keeps
        /// its children.
        /// </summary>
        public PreviewBoObjectResult CloneWithoutLinks()
        {
            var result = (PreviewBoObjectResult)MemberwiseClone();
            result.Links = null;
            return result;
        }

        /// <summary>
        /// Enables positional deconstruction such as var (type, product, state) = result; the four-
        /// and five-element overloads add Location and then VersionId.
        /// </summary>
        public void Deconstruct(out string type, out string product, out string state)
        {
            type = Type;
            product = Product;
            state = State;
        }

        public void Deconstruct(out string type, out string product, out string state, out string location)
        {
            type = Type;
            product = Product;
            state = State;
            location = Location;
        }

        public void Deconstruct(out string type, out string product, out string state, out string location, out int versionId)
        {
            type = Type;
            product = Product;
            state = State;
            location = Location;
            versionId = VersionId;
        }
    }

    /// <summary>
    /// Written as an element whose XML attributes hold name, type, unit and location and whose text
    /// is Value; BindingRuleId is omitted while unset.
    /// </summary>
    [XmlRoot(ElementName = "Attribute")]
    public class PreviewObjectResultAttribute
    {
        private int? _bindingRuleId;

        [XmlAttribute]
        public string Name { get; set; }
        [XmlAttribute]
        public int Type { get; set; }
        [XmlAttribute]
        public string Unit { get; set; }
        [XmlAttribute]
        public string UnitId { get; set; }
        [XmlAttribute]
        public string Location { get; set; }
        [XmlAttribute]
        public int BindingRuleId
		{
            get => _bindingRuleId.Value;
			set => _bindingRuleId = value;
		}
		[XmlIgnore]
		public bool BindingRuleIdSpecified => _bindingRuleId.HasValue;
		[XmlText]
		public string Value { get; set; }
	}

	/// <summary>
	/// LinkType records which link of the owning object this attribute belongs to;
	/// PreviewObjectResultLink.Attributes filters on it.
	/// </summary>
	[XmlRoot(ElementName = "LinkAttribute")]
	public class PreviewObjectResultLinkAttribute : PreviewObjectResultAttribute
	{
        [XmlAttribute]
        public string LinkType { get; set; }
	}

    public class PreviewObjectResultLink
    {
        [XmlAttribute]
        public string LinkType { get; set; }
        [XmlAttribute]
        public string ChildType { get; set; }
        [XmlAttribute]
        public double MinQuantity { get; set; }
        [XmlAttribute]
        public double MaxQuantity { get; set; }
        [XmlAttribute]
        public string Unit { get; set; }
        [XmlAttribute]
        public string UnitId { get; set; }
        [XmlElement]
        public PreviewBoObjectResult Object { get; set; }
        /// <summary>
        /// Computed and not serialized: for link type Uses and link attributes typed Uses and Refs
        /// it yields only the Uses one, and it yields an empty array when Object or its
        /// LinkAttributes is null.
        /// </summary>
        [XmlIgnore]
        public PreviewObjectResultAttribute[] Attributes => Object?.LinkAttributes?.Where(attr => attr.LinkType == LinkType).ToArray() ?? [];
    }
}
