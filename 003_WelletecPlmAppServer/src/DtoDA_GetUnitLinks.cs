using Welletec.Plm.Common.Mapping;

namespace Welletec.Plm.AppServer
{
    // ReSharper disable once InconsistentNaming
    internal class DtoDA_GetUnitLinks
    {
        /// <summary>
        /// Same shape as DtoDA_GetUnitLink, kept as a separate row type.
        /// </summary>
        [Column]
        public int _ID_LINK { get; set; }
        [Column]
        // ReSharper disable once UnusedAutoPropertyAccessor.Global
        public string _ID_UNIT { get; set; }
    }
}
