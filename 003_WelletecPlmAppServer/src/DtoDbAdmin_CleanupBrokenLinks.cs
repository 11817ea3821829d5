using Welletec.Plm.Common.Mapping;

namespace Welletec.Plm.AppServer
{
    /// <summary>
    /// One file of a broken-link clean-up: its id and description as given, and the outcome (0 for done).
    /// </summary>
    internal class DtoDbAdmin_CleanupBrokenLinks
    {
        [Column]
        public int _ID { get; set; }

        [Column]
        public string _DESCRIPTION { get; set; }

        [Column]
        public int _ERROR_CODE { get; set; }

        [Column]
        public string _ERROR { get; set; }
    }
}
