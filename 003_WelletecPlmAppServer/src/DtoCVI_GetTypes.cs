using Welletec.Plm.Common.Mapping;

namespace Welletec.Plm.AppServer
{
    /// <summary>
    /// Row for a type query. Each property is bound to the result column of the same name, so
    /// renaming one breaks the mapping. Integer flags such as _ABSTRACT and _NOVERSIONS arrive as
    /// int columns, not bool. _ID_PARENT and _VIEWER_ID are nullable because a type may have no
    /// parent or viewer.
    /// </summary>
    internal class DtoCVI_GetTypes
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
        /// State.
        /// </summary>
        [Column]
        public string _STATE { get; set; }

        /// <summary>
        /// Attribute.
        /// </summary>
        [Column]
        public string _ATTRIBUTE { get; set; }

        /// <summary>
        /// Alias.
        /// </summary>
        [Column]
        public string _ALIAS { get; set; }

        /// <summary>
        /// Description.
        /// </summary>
        [Column]
        public string _DESCRIPTION { get; set; }

        /// <summary>
        /// Abstract.
        /// </summary>
        [Column]
        public int _ABSTRACT { get; set; }

        /// <summary>
        /// NoVersions.
        /// </summary>
        [Column]
        public int _NOVERSIONS { get; set; }

        /// <summary>
        /// Icon.
        /// </summary>
        [Column]
        public byte[] _ICON { get; set; }

        /// <summary>
        /// IsDocument.
        /// </summary>
        [Column]
        public int _IS_DOCUMENT { get; set; }

        /// <summary>
        /// CanProject.
        /// </summary>
        [Column]
        public int _CAN_PROJECT { get; set; }

        /// <summary>
        /// Id of parent.
        /// </summary>
        [ColumnNullable]
        public int? _ID_PARENT { get; set; }

        /// <summary>
        /// Viewer identifier.
        /// </summary>
        [ColumnNullable]
        public int? _VIEWER_ID { get; set; }
    }
}
