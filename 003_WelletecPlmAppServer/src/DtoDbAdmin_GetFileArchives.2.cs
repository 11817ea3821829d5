/*
 * Holds an id, a name and a network directory string, plus folder, subfolder and file counts and
 * size figures; every numeric property is int.
 */
using Welletec.Plm.Common.Mapping;

namespace Welletec.Plm.AppServer
{
    internal class DtoDbAdmin_GetFileArchives
    {
        [Column]
        public int        inId { get; set; }

        [Column]
        public string     stName { get; set; }

        [Column]
        public string     stNetDir { get; set; }

        [Column]
        public int        inFolders { get; set; }

        [Column]
        public int        inSubFolders { get; set; }

        [Column]
        public int        inFiles { get; set; }

        /// <summary>
        /// inMaxSize, inClusterSize and inSpaceFree are int, capped at 2,147,483,647 in whatever
        /// unit callers use.
        /// </summary>
        [Column]
        public int        inMaxSize { get; set; }

        [Column]
        public int        inClusterSize { get; set; }

        [Column]
        public int        inSpaceFree { get; set; }
    }
}
