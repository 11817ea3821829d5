using Welletec.Plm.Common.Mapping;

namespace Welletec.Plm.AppServer
{
    /// <summary>
    /// Row for the type hierarchy. _TREE_LEVEL gives the depth of each type. _IS_DOCUMENT and
    /// _CAN_PROJECT are bytes here, although the plain type row reads them as int. _PROGID may be
    /// null.
    /// </summary>
    internal class DtoCVI_GetTypesHierarchy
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
        /// TypeAlias.
        /// </summary>
        [Column]
        public string _TYPE_ALIAS { get; set; }

        /// <summary>
        /// TypeDescription.
        /// </summary>
        [Column]
        public string _TYPE_DESCRIPTION { get; set; }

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
        public byte _IS_DOCUMENT { get; set; }

        /// <summary>
        /// CanProject.
        /// </summary>
        [Column]
        public byte _CAN_PROJECT { get; set; }

        /// <summary>
        /// TreeLevel.
        /// </summary>
        [Column]
        public int _TREE_LEVEL { get; set; }

        /// <summary>
        /// ProgId.
        /// </summary>
        [ColumnNullable]
        public int? _PROGID { get; set; }
    }
}
