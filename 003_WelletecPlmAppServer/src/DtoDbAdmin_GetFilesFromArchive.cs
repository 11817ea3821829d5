/*
 * One archived file row with prefixed names kept as they stand: inId, stName, inFolder,
 * inSubFolder, stNetDir, an integer isNeg, a long inSize and a dtDateOfCreate DateTime; all are
 * non-nullable Column properties.
 */
using System;

namespace Welletec.Plm.AppServer
{

    internal class DtoDbAdmin_GetFilesFromArchive
    {
        [Welletec.Plm.Common.Mapping.Column]
        public int inId { get; set; }
        [Welletec.Plm.Common.Mapping.Column]
        public string stName { get; set; }
        [Welletec.Plm.Common.Mapping.Column]
        public int inFolder { get; set; }
        [Welletec.Plm.Common.Mapping.Column]
        public int inSubFolder { get; set; }
        [Welletec.Plm.Common.Mapping.Column]
        public string stNetDir { get; set; }
        [Welletec.Plm.Common.Mapping.Column]
        public int isNeg { get; set; }
        [Welletec.Plm.Common.Mapping.Column]
        public long inSize { get; set; }
        [Welletec.Plm.Common.Mapping.Column]
        public DateTime dtDateOfCreate { get; set; }
    }
}
