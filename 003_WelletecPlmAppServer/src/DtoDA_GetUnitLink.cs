using Welletec.Plm.Common.Mapping;

namespace Welletec.Plm.AppServer
{
    // ReSharper disable once InconsistentNaming
    internal class DtoDA_GetUnitLink
    {
        /// <summary>
        /// Maps a link id to its unit id, which is text.
        /// </summary>
        [Column]
        public int _ID_LINK { get; set; }
        [Column]
        // ReSharper disable once UnusedAutoPropertyAccessor.Global
        public string _ID_UNIT { get; set; }
    }
}
