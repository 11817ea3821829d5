/*
 * Two row shapes for the mode 12 version-info result share the same six columns: names, a checkout
 * value, a date, comments and a lock marker. The V3_ class differs only in reading _LOCKED as
 * ObjectLockedVariants instead of int, so callers get a named value rather than a raw number.
 */
using Welletec.Plm.AppServer.WebApi.Enums;
using Welletec.Plm.Common.Mapping;
using System;

namespace Welletec.Plm.AppServer.WebApi.DTO.ObjectInfo.GetInfoAboutVersionOutputDtos
{
    // Mode = 12
    public class GetInfoAboutVersionMode12OutputDto
    {
        [Column("_NAME")]
        public string Name { get; set; }
        [Column("_FULLNAME")]
        public string FullName { get; set; }
        [Column("_CHECKOUTNAME")]
        public int CheckOutName { get; set; }
        [Column("_DATE")]
        public DateTime Date { get; set; }
        [Column("_COMMENTS")]
        public string Comments { get; set; }
        [Column("_LOCKED")]
        public int Locked { get; set; }
    }

    public class V3_GetInfoAboutVersionMode12OutputDto
    {
        [Column("_NAME")]
        public string Name { get; set; }
        [Column("_FULLNAME")]
        public string FullName { get; set; }
        [Column("_CHECKOUTNAME")]
        public int CheckOutName { get; set; }
        [Column("_DATE")]
        public DateTime Date { get; set; }
        [Column("_COMMENTS")]
        public string Comments { get; set; }
        /// <summary>
        /// This is the same _LOCKED column as the int property in the first class; only the
        /// declared type differs.
        /// </summary>
        [Column("_LOCKED")]
        public ObjectLockedVariants Locked { get; set; }
    }
}
