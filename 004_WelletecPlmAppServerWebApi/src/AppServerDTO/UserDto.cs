/*
 * Carries a user's identity, profile and directory settings read from the user columns.
 */
using Welletec.Plm.Common.Mapping;

namespace Welletec.Plm.AppServer.WebApi.AppServerDTO
{
    public class UserDto
    {
        /// <summary>
        /// id is int?, so a user with no id stays null and is not confused with an id of 0.
        /// </summary>
        [Column("_ID")]
        public int? id { set; get; }
        [Column("_NAME")]
        public string username { set; get; }
        [Column("_FULLNAME")]
        public string fullname { get; set; }
        [Column("_PROFILE")]
        public string profile { get; set; }
        [Column("_ID_PROFILE")]
        public int idProfile { get; set; }
        [Column("_USERDIR")]
        public string UserDir { get; set; }
        [Column("_FILEDIR")]
        public string FileDir { get; set; }

    }
}
