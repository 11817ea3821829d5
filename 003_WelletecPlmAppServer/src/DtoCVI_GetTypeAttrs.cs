using Welletec.Plm.Common.Mapping;

namespace Welletec.Plm.AppServer
{
    /// <summary>
    /// Row for a type's attributes. _ID_TYPEATTR identifies the link between type and attribute,
    /// while _ID identifies the attribute itself. The flag columns are short, so a query returning
    /// a wider integer or a bit for them would not match these property types.
    /// </summary>
    internal class DtoCVI_GetTypeAttrs
    {
        /// <summary>
        /// IdTypeAttr.
        /// </summary>
        [Column]
        public int _ID_TYPEATTR { get; set; }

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
        /// Inherited.
        /// </summary>
        [Column]
        public short _INHERITED { get; set; }

        /// <summary>
        /// Rule.
        /// </summary>
        [Column]
        public string _RULE { get; set; }

        /// <summary>
        /// Obligatory.
        /// </summary>
        [Column]
        public short _OBLIGATORY { get; set; }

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
        public short _COPY_ON_CREATE_VERSION { get; set; }

        /// <summary>
        /// CopyOnCreateCopy.
        /// </summary>
        [Column]
        public short _COPY_ON_CREATE_COPY { get; set; }
    }
}
