/*
 * Holds a file's id, folder and subfolder numbers, name, long CRC and size, and two int fields,
 * biEncrypt and isNeg.
 */
using Welletec.Plm.Common.Mapping;

namespace Welletec.Plm.AppServer
{
    internal class DtoDbAdmin_GetFilesForTest
    {
        [Column]
        public int        inId { get; set; }

        [Column]
        public int        inFolder { get; set; }

        [Column]
        public int        inSubFolder { get; set; }
    
        [Column]
        public string     stName { get; set; }
    
        [Column]
        public long       CRC { get; set; }

        /// <summary>
        /// biEncrypt and isNeg are int rather than bool, so any integer may be stored.
        /// </summary>
        [Column]
        public int        biEncrypt { get; set; }

        [Column]
        public int        isNeg { get; set; }

        [Column]
        public long       inSize { get; set; }
    }
}
