using Welletec.Plm.Common.Mapping;

namespace Welletec.Plm.AppServer
{
    /// <summary>
    /// Row for attribute templates. This row has no inherited column, and _IS_ACTIVE is an int
    /// rather than a short.
    /// </summary>
    internal class DtoCVI_GetAttrTemplates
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
        public int _IS_ACTIVE { get; set; }
    }
}
