/*
 * One file row on a storage, with prefixed names kept as they stand: id, name, local name, type
 * name, product, version, creation and modification DateTimes, CRC, biEncrypt, size and file Guid.
 */
using System;

namespace Welletec.Plm.AppServer
{

    internal class DtoDbAdmin_GetFilesOnStorageForTest
    {
        [Welletec.Plm.Common.Mapping.Column]
        public int      inId { get; set; }
        [Welletec.Plm.Common.Mapping.Column]
        public string   stName { get; set; }
        [Welletec.Plm.Common.Mapping.Column]
        public string   stLocalName { get; set; }
        [Welletec.Plm.Common.Mapping.Column]
        public string   stTypeName { get; set; }
        [Welletec.Plm.Common.Mapping.Column]
        public string   stProduct { get; set; }
        [Welletec.Plm.Common.Mapping.Column]
        public string   stVersion { get; set; }
        [Welletec.Plm.Common.Mapping.Column]
        public DateTime dtDateOfCreate { get; set; }
        /// <summary>
        /// dtModifiedUtc carries a Utc suffix that dtDateOfCreate does not; both are plain DateTime
        /// properties.
        /// </summary>
        [Welletec.Plm.Common.Mapping.Column]
        public DateTime dtModifiedUtc { get; set; }
        [Welletec.Plm.Common.Mapping.Column]
        public long     CRC { get; set; }
        /// <summary>
        /// biEncrypt is typed int rather than bool.
        /// </summary>
        [Welletec.Plm.Common.Mapping.Column]
        public int      biEncrypt { get; set; }
        /// <summary>
        /// inSize and CRC are long, while inId is int.
        /// </summary>
        [Welletec.Plm.Common.Mapping.Column]
        public long     inSize { get; set; }
        [Welletec.Plm.Common.Mapping.Column]
        public Guid     uidFileGuid { get; set; }

    }
}
