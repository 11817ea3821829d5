using Welletec.Plm.Common.Mapping;

namespace Welletec.Plm.AppServer
{
    /// <summary>
    /// Row for key attribute templates. _INHERITED is a byte here but a short on the type-level
    /// template rows, so each query must match its own row's types.
    /// </summary>
    internal class DtoCVI_GetKeyAttrTemplates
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
        public byte _INHERITED { get; set; }
    }
}
