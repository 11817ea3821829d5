/*
 * Holds an integer id, three integer maxima and a space-used count, all int, plus inFreeSpace.
 */
using Welletec.Plm.Common.Mapping;

namespace Welletec.Plm.AppServer
{
    internal class DtoDbAdmin_GetFileArchiveInfo
    {
        [Column]
        public int    inId { get; set; }

        [Column]
        public int    inMaxFiles { get; set; }

        [Column]
        public int    inMaxFolders { get; set; }

        [Column]
        public int    inMaxSubFolders { get; set; }

        [Column]
        public int    inSpaceUsed { get; set; }

        /// <summary>
        /// inFreeSpace is long while inSpaceUsed is int, so only inFreeSpace can exceed
        /// 2,147,483,647.
        /// </summary>
        [Column]
        public long   inFreeSpace { get; set; }
    }
}
