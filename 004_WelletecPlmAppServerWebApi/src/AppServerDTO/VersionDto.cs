/*
 * Maps one object version row: its type and state ids, product and version text, creation date,
 * parent version, owner, access level and lock id.
 */
using Welletec.Plm.Common.Mapping;
using System;

namespace Welletec.Plm.AppServer.WebApi.AppServerDTO
{
    public class VersionDto
    {
        [Column("_ID_VERSION")]
        public int id { set; get; }
        [Column("_ID_TYPE")]
        public int idType { set; get; }
        [Column("_PRODUCT")]
        public string product { get; set; }
        [Column("_VERSION")]
        public string version { get; set; }
        [Column("_ID_STATE")]
        public int idState { get; set; }
        /// <summary>
        /// dateOfCreate is a non-nullable DateTime. An unset column leaves DateTime.MinValue here,
        /// not null.
        /// </summary>
        [Column("_DATEOFCREATE")]
        public DateTime dateOfCreate { get; set; }
        /// <summary>
        /// idParentVersion and idLock are plain ints, so both read as 0 when their columns are not
        /// set.
        /// </summary>
        [Column("_ID_PARENTVERSION")]
        public int idParentVersion { get; set; }
        [Column("_OWNER")]
        public string owner { get; set; }
        [Column("_OWNER_FULLNAME")]
        public string ownerFullname { get; set; }
        [Column("_ACCESSLEVEL")]
        public int accessLevel { get; set; }
        [Column("_ID_LOCK")]
        public int idLock { get; set; }
    }
}
