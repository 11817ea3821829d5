/*
 * Holds a file's integer id, name, long size and non-nullable creation date, a subset of
 * DtoDbAdmin_GetFilesFromArchive's properties with the same names and types.
 */
using Welletec.Plm.Common.Mapping;
using System;

namespace Welletec.Plm.AppServer
{
    internal class DtoDbAdmin_GetFilesFromDb
    {
        [Column]
        public int        inId { get; set; }

        [Column]
        public string     stName { get; set; }

        [Column]
        public long       inSize { get; set; }

        [Column]
        public DateTime   dtDateOfCreate { get; set; }
    }
}
