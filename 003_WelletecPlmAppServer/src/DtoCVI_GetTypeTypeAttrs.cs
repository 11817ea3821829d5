using Welletec.Plm.Common.Mapping;

namespace Welletec.Plm.AppServer
{
    /// <summary>
    /// Row for attributes in type-to-type links. Unlike the type attribute row, the copy flags here
    /// are bool and carry shorter column names without COPY, so the query must return bit-like
    /// values under those exact names.
    /// </summary>
    internal class DtoCVI_GetTypeTypeAttrs
    {
        /// <summary>
        /// Id.
        /// </summary>
        [Column]
        public int _ID { get; set; }

        /// <summary>
        /// Name.
        /// </summary>
        [Column]
        public string _NAME { get; set; }

        /// <summary>
        /// Alias.
        /// </summary>
        [Column]
        public string _ALIAS { get; set; }

        /// <summary>
        /// System.
        /// </summary>
        [Column]
        public short _SYSTEM { get; set; }

        /// <summary>
        /// TypeAttr.
        /// </summary>
        [Column]
        public int _TYPE_ATTR { get; set; }

        /// <summary>
        /// CopyOnCreateVersion.
        /// </summary>
        [Column]
        public bool _ON_CREATE_VERSION { get; set; }

        /// <summary>
        /// CopyOnCreateCopy.
        /// </summary>
        [Column]
        public bool _ON_CREATE_COPY { get; set; }

        /// <summary>
        /// IdTypesAndLinkAttr.
        /// </summary>
        [Column]
        public int _TYPES_AND_LINK_ATTR_ID { get; set; }
    }
}
