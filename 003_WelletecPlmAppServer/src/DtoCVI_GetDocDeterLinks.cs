using Welletec.Plm.Common.Mapping;

namespace Welletec.Plm.AppServer
{
    /// <summary>
    /// Row for document-determining links, keyed by the type-link id, with parent, child and link
    /// names.
    /// </summary>
    internal class DtoCVI_GetDocDeterLinks
    {
        /// <summary>
        /// IdTypelink.
        /// </summary>
        [Column]
        public int _ID_TYPELINK { get; set; }

        /// <summary>
        /// Parent.
        /// </summary>
        [Column]
        public string _PARENT { get; set; }

        /// <summary>
        /// Child.
        /// </summary>
        [Column]
        public string _CHILD { get; set; }

        /// <summary>
        /// Link.
        /// </summary>
		[Column]
		public string _LINK { get; set; }
    }
}
