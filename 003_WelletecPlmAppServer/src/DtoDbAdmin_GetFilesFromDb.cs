/*
 * One file row with inId, stName, a long inSize and a creation DateTime; compared with
 * DtoDbAdmin_GetFilesFromArchive it has no folder or directory columns.
 */
using System;

namespace Welletec.Plm.AppServer
{

    internal class DtoDbAdmin_GetFilesFromDb
    {
        [Welletec.Plm.Common.Mapping.Column]
        public int inId { get; set; }
        [Welletec.Plm.Common.Mapping.Column]
        public string stName { get; set; }
        [Welletec.Plm.Common.Mapping.Column]
        public long inSize { get; set; }
        [Welletec.Plm.Common.Mapping.Column]
        public DateTime dtDateOfCreate { get; set; }
    }
}
