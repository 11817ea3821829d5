using Welletec.Plm.Common.Mapping;

namespace Welletec.Plm.AppServer
{
    /// <summary>
    /// Row for input templates. _MASK is the pattern string for the template.
    /// </summary>
    internal class DtoCVI_GetInputTemplates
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
        /// Description.
        /// </summary>
        [Column]
        public string _DESCRIPTION { get; set; }

        /// <summary>
        /// Mask.
        /// </summary>
        [Column]
        public string _MASK { get; set; }
    }
}
