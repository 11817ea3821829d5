using Welletec.Plm.Common.Mapping;

namespace Welletec.Plm.AppServer
{
    // ReSharper disable once InconsistentNaming
    internal class DtoDA_GetUnitLinkEntries
    {
        /// <summary>
        /// Same shape as DtoDA_GetUnitLinkEntry, kept as a separate row type.
        /// </summary>
        [Column]
        public int _ID_LINKENTRY { get; set; }
        [Column]
        // ReSharper disable once UnusedAutoPropertyAccessor.Global
        public string _ID_UNIT { get; set; }
    }
}
