/*
 * Row holder for one file to be tested, holding folder position, name, CRC and size.
 */
using Welletec.Plm.Common.Mapping;

// ReSharper disable InconsistentNaming
namespace Welletec.Plm.AppServer
{
    class DtoDbAdmin_GetFilesForTest
    {
        [Column()]
        public int inId { get; set; }

        [Column()]
        public int inFolder { get; set; }

        [Column()]
        public int inSubFolder { get; set; }

        [Column()]
        public string stName { get; set; }

        [Column()]
        public long CRC { get; set; }

        /// <summary>
        /// biEncrypt and isNeg are ints rather than bools, and CRC and inSize are longs.
        /// </summary>
        [Column()]
        public int biEncrypt { get; set; }

        [Column()]
        public int isNeg { get; set; }

        [Column()]
        public long inSize { get; set; }
    }
}
