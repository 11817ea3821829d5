/*
 * Models a link from a parent layout to a child layout: its id, link type, whether it is
 * structural, its comparison type, an optional quantity range with unit, and the entries and
 * attributes attached to it. Equality and hashing use only LinkType, so hash-based collections
 * merge any links of the same type whatever their id, parent or child. GetQuantity turns the
 * optional range into an attribute value and treats a missing bound as 1.
 */
using System.Collections.Generic;
using System.Diagnostics;
using Welletec.Plm.AppServer.Metadata;

namespace Welletec.Plm.AppServer.MainSystem.Compared.Model
{
    /// <summary>
    /// Информация о связи компоновок.
    /// </summary>
    [DebuggerDisplay("LinkId={LinkId}, Parent={Parent.Id}, Child={Child.Id}")]
    public class PdmLink
    {
        /// <summary>
        /// ChildId reads this field, while Child is a property set from it. Both refer to the
        /// constructor's child, since neither changes after construction.
        /// </summary>
        PdmObject child;
        public PdmLink( int linkId, PdmObject parent, PdmObject child, MetaLinkType linkType,
            bool isStructural, ComparisonType comparisonType, double? minQuantity = null, double? maxQuantity = null, string unitId = null ) {
            this.child = child;
            this.LinkId = linkId;
            this.Parent = parent;
            this.Child = this.child;
            this.LinkType = linkType;
            this.IsStructural = isStructural;
            this.ComparisonType = comparisonType;
            this.MinQuantity = minQuantity;
            this.MaxQuantity = maxQuantity;
            this.UnitId = unitId;
            this.Attributes = new List<PdmAttribute>();
            this.Entries = new List<PdmLinkEntry>();
        }
        /// <summary>
        /// Идентификатор связи
        /// </summary>
        public int LinkId { get; private set; }
        /// <summary>
        /// Родительская компоновка
        /// </summary>
        public PdmObject Parent { get; private set;}
        /// <summary>
        /// Идентификатор родительской компоновки
        /// </summary>
        public int ParentId => this.Parent.Id;
        /// <summary>
        /// Дочерняя компоновка ссылка
        /// </summary>
        public PdmObject Child { get; private set; }
        /// <summary>
        /// Идентификатор дочерней компоновки
        /// </summary>
        public int ChildId => this.child.Id;
        
        /// <summary>
        /// Тип связи
        /// </summary>
        public MetaLinkType LinkType { get; set; }
        /// <summary>
        /// Является ли вхождение структурным
        /// </summary>
        public bool IsStructural { get; private set; }
        
        /// <summary>
        /// Set only from outside; the constructor does not assign it, so it starts false.
        /// </summary>
        public bool IsPresenceEntries { get; set; } 
        public ComparisonType ComparisonType { get; private set; }
        /// <summary>
        /// Минимальное количество
        /// </summary>
        public double? MinQuantity { get;  set; }
        /// <summary>
        /// Максимальное количество
        /// </summary>
        public double? MaxQuantity { get; set;}
        /// <summary>
        /// Единица измерения количества
        /// </summary>
        public string UnitId { get; set; }
        /// <summary>
        /// Вхождения, относящиеся к связи
        /// </summary>
        public List<PdmLinkEntry> Entries;

        public List<PdmAttribute> Attributes { get; set; }
        
        /// <summary>
        /// Two links with different ids but the same LinkType compare equal. GetHashCode follows
        /// the same rule, so the pair stays consistent.
        /// </summary>
        public override bool Equals( object obj ) {
              if (!(obj is PdmLink link))
                return false;
            return this.LinkType == link.LinkType;
        }

        public AttrValue GetQuantity() {
            // Null bounds default to 1. For example, a null MinQuantity and a MaxQuantity of 3
            // give a range of 1 to 3, and two null bounds give 1 to 1.
            return new AttrValue( new QuanityValue( this.MinQuantity ?? 1, this.MaxQuantity ?? 1 ), this.UnitId );
        }

        public override int GetHashCode() {
            return LinkType.GetHashCode();
        }
    }
}
