/*
 * Describes who owns an object version: user id, name, full name and creation time.
 */
using Welletec.Plm.Common.Mapping;
using System;

namespace Welletec.Plm.AppServer.WebApi.AppServerDTO
{
    public class InfoAboutOwnerDto
    {
        /// <summary>
        /// idVersion has no Column attribute, unlike every other property here.
        /// </summary>
        public int idVersion { get; set; }

        [Column("_ID_USER")]
        public int idUser { get; set; }

        [Column("_NAME")]
        public string name { get; set; }

        [Column("_FULLNAME")]
        public string fullName { get; set; }

        [Column("_DATEOFCREATE")]
        public DateTime created { get; set; }
    }
}
