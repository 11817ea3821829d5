using Welletec.Plm.Common.Mapping;

namespace Welletec.Plm.AppServer
{
    /// <summary>
    /// Row for links between types. Parent, child and link each appear as id and name. The flag
    /// columns mix short, int and bool, and each must match its column type exactly. _RULE is an
    /// int here, but a string on the attribute row.
    /// </summary>
    internal class DtoCVI_GetAllTypeLinks
    {
        /// <summary>
        /// Id.
        /// </summary>
        [Column]
        public int _ID { get; set; }

        /// <summary>
        /// IdParent.
        /// </summary>
        [Column]
        public int _ID_PARENT { get; set; }

        /// <summary>
        /// Parent.
        /// </summary>
        [Column]
        public string _PARENT { get; set; }

        /// <summary>
        /// IdChild.
        /// </summary>
        [Column]
        public int _ID_CHILD { get; set; }

        /// <summary>
        /// Child.
        /// </summary>
        [Column]
        public string _CHILD { get; set; }

        /// <summary>
        /// ChildAlias.
        /// </summary>
        [Column]
        public string _CHILD_ALIAS { get; set; }

        /// <summary>
        /// IdLink.
        /// </summary>
        [Column]
        public int _ID_LINK { get; set; }

        /// <summary>
        /// Link.
        /// </summary>
        [Column]
        public string _LINK { get; set; }

        /// <summary>
        /// LinkAlias.
        /// </summary>
        [Column]
        public string _LINK_ALIAS { get; set; }

        /// <summary>
        /// IsQuantity.
        /// </summary>
        [Column]
        public short _IS_QUANTITY { get; set; }

        /// <summary>
        /// Inherited.
        /// </summary>
        [Column]
        public int _INHERITED { get; set; }

        /// <summary>
        /// Rule.
        /// </summary>
        [Column]
        public int _RULE { get; set; }

        /// <summary>
        /// IsTransRight.
        /// </summary>
        [Column]
        public short _IS_TRANS_RIGHT { get; set; }

        /// <summary>
        /// LinksMetaType.
        /// </summary>
        [Column]
        public short _LINKS_META_TYPE { get; set; }

        /// <summary>
        /// IsMapped.
        /// </summary>
        [Column]
        public bool _IS_MAPPED { get; set; }

        /// <summary>
        /// CopyOnCreateVersion.
        /// </summary>
        [Column]
        public short _ON_CREATE_VERSION { get; set; }

        /// <summary>
        /// CopyOnCreateCopy.
        /// </summary>
        [Column]
        public short _ON_CREATE_COPY { get; set; }
    }
}
