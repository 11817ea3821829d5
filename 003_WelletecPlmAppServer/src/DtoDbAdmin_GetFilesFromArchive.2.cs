/*
 * Holds a file's id, name, folder and subfolder numbers, network directory, isNeg, long size and
 * creation date.
 */
using Welletec.Plm.Common.Mapping;
using System;

namespace Welletec.Plm.AppServer
{
    internal class DtoDbAdmin_GetFilesFromArchive
    {
        [Column]
        public int        inId { get; set; }

        [Column]
        public string     stName { get; set; }

        [Column]
        public int        inFolder { get; set; }

        [Column]
        public int        inSubFolder { get; set; }

        [Column]
        public string     stNetDir { get; set; }

        [Column]
        public int        isNeg { get; set; }

        [Column]
        public long       inSize { get; set; }
        
        /// <summary>
        /// dtDateOfCreate is non-nullable DateTime and reads DateTime.MinValue until assigned.
        /// </summary>
        [Column]
        public DateTime   dtDateOfCreate { get; set; }
    }
}
