using Welletec.Plm.Common.Mapping;

namespace Welletec.Plm.AppServer
{
    /// <summary>
    /// Row for templates bound to a type, with short-typed _IS_ACTIVE and _INHERITED.
    /// </summary>
    internal class DtoCVI_GetTypeAttrTemplates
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
        /// Mask.
        /// </summary>
        [Column]
        public string _MASK { get; set; }

        /// <summary>
        /// Description.
        /// </summary>
        [Column]
        public string _DESCRIPTION { get; set; }

        /// <summary>
        /// IsActive.
        /// </summary>
        [Column]
        public short _IS_ACTIVE { get; set; }

        /// <summary>
        /// Inherited.
        /// </summary>
        [Column]
        public short _INHERITED { get; set; }
    }
}
