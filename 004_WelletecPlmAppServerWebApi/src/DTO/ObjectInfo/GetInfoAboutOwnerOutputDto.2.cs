/*
 * Holds one owner row: user id, name, full name and creation time, plus the version id the row
 * belongs to.
 */
using Welletec.Plm.Common.Mapping;

namespace Welletec.Plm.AppServer.WebApi.DTO.ObjectInfo
{
    public class GetInfoAboutOwnerOutputDto
    {
        /// <summary>
        /// IdVersion has no column tag, unlike every other property in this row.
        /// </summary>
        public int IdVersion { get; set; }

        [Column("_ID_USER")]
        public int IdUser { get; set; }

        [Column("_NAME")]
        public string Name { get; set; }

        [Column("_FULLNAME")]
        public string FullName { get; set; }

        [Column("_DATEOFCREATE")]
        public DateTime Created {  get; set; }  
    }
}
