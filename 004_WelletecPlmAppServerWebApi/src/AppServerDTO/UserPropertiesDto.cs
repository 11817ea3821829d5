/*
 * Carries a user's id, login name, full name, mail address and main position id.
 */
using Welletec.Plm.Common.Mapping;

namespace Welletec.Plm.AppServer.WebApi.AppServerDTO
{
    public class UserPropertiesDto
    {
        [Column("_ID")]
        public int id { set; get; }
        [Column("_NAME")]
        public string name { set; get; }
        [Column("_FULLNAME")]
        public string fullname { get; set; }
        [Column("_MAIL")]
        public string mail { get; set; }
        /// <summary>
        /// mainpositionId is a plain int, so a missing position reads as 0.
        /// </summary>
        [Column("_MAINPOSITION_ID")]
        public int mainpositionId { get; set; }
    }
}
