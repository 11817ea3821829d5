/*
 * Row holder for one file archive, holding id, name and network directory together with counts of
 * folders, subfolders and files and integer size figures. It has no logic.
 */
using Welletec.Plm.Common.Mapping;

// ReSharper disable InconsistentNaming
namespace Welletec.Plm.AppServer
{
    class DtoDbAdmin_GetFileArchives
    {
        [Column()]
        public int inId { get; set; }

        [Column()]
        public string stName { get; set; }

        [Column()]
        public string stNetDir { get; set; }

        [Column()]
        public int inFolders { get; set; }

        [Column()]
        public int inSubFolders { get; set; }

        [Column()]
        public int inFiles { get; set; }

        [Column()]
        public int inMaxSize { get; set; }

        [Column()]
        public int inClusterSize { get; set; }

        [Column()]
        public int inSpaceFree { get; set; }
    }
}
