/*
 * Row holder for one file archive's limits and usage counters.
 */
using Welletec.Plm.Common.Mapping;

// ReSharper disable InconsistentNaming
namespace Welletec.Plm.AppServer
{
    class DtoDbAdmin_GetFileArchiveInfo
    {
        [Column()]
        public int inId { get; set; }

        [Column()]
        public int inMaxFiles { get; set; }

        [Column()]
        public int inMaxFolders { get; set; }

        [Column()]
        public int inMaxSubFolders { get; set; }

        [Column()]
        public int inSpaceUsed { get; set; }

        /// <summary>
        /// inFreeSpace is a long while the other counters are int, despite sharing the in prefix.
        /// </summary>
        [Column()]
        public long inFreeSpace { get; set; }
    }
}
