/*
 * Gathers sixteen [Column]-tagged properties, starting with the pair _ERRCODE and _ERRTEXT. After
 * that come an _OBJECT_ group and a _CHILD_ group, each with parallel TYPE, PRODUCT, VERSION and
 * STATE strings. Only _ERRCODE, _GROUPCHANGE_TYPE, _ID_VERSION_PKG and _Id_VERSION_CHILD_PKG are
 * ints; the other twelve properties are strings.
 */
using Welletec.Plm.Common.Mapping;

namespace Welletec.Plm.AppServer
{
    internal class DtoSYNC_LoadGroupChangesAndVariants
    {
        [Column]
        public int _ERRCODE { get; set; }
        [Column]
        public string _ERRTEXT { get; set; }
        [Column]
        public string _GROUPCHANGE_NAME { get; set; }
        [Column]
        public int _GROUPCHANGE_TYPE { get; set; }
        [Column]
        public int _ID_VERSION_PKG { get; set; }
        [Column]
        public string _OBJECT_TYPE { get; set; }
        [Column]
        public string _OBJECT_PRODUCT { get; set; }
        [Column]
        public string _OBJECT_VERSION { get; set; }
        [Column]
        public string _OBJECT_STATE { get; set; }
        [Column]
        public string _VARIANT_NAME { get; set; }
        /// <summary>
        /// This name is spelled _Id_ in mixed case, unlike _ID_VERSION_PKG above.
        /// </summary>
        [Column]
        public int _Id_VERSION_CHILD_PKG { get; set; }
        [Column]
        public string _CHILD_TYPE { get; set; }
        [Column]
        public string _CHILD_PRODUCT { get; set; }
        [Column]
        public string _CHILD_VERSION { get; set; }
        [Column]
        public string _CHILD_STATE { get; set; }
        [Column]
        public string _LINK_TYPE_NAME { get; set; }
    }
}
