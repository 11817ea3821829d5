using Welletec.Plm.Common.Mapping;

namespace Welletec.Plm.AppServer
{
    /// <summary>
    /// Row for translators. Despite the IdProxy comment, this property maps the _ID column.
    /// _DIRECTION and _LANG are int codes.
    /// </summary>
    internal class DtoCVI_GetProxyTranslators
    {
        /// <summary>
        /// IdProxy.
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
        /// Direction.
        /// </summary>
        [Column]
        public int _DIRECTION { get; set; }

        /// <summary>
        /// Lang.
        /// </summary>
        [Column]
        public int _LANG { get; set; }
    }
}
