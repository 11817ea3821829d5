/*
 * Two row shapes for the mode 13 version-info result hold names plus modification and creation
 * dates. The V3_ class adds an Id read from _ID_USER ahead of the shared columns, and its other
 * properties match the first class one for one.
 */
using Welletec.Plm.Common.Mapping;
using System;

namespace Welletec.Plm.AppServer.WebApi.DTO.ObjectInfo.GetInfoAboutVersionOutputDtos
{
    public class GetInfoAboutVersionMode13OutputDto
    {
        [Column("_NAME")]
        public string Name { get; set; }
        [Column("_FULLNAME")]
        public string FullName { get; set; }
        [Column("_DATEMODIFITY")]
        public DateTime DateModifity { get; set; }
        [Column("_DATEOFCREATE")]
        public DateTime DateOfCreate { get; set; }
    }

    public class V3_GetInfoAboutVersionMode13OutputDto
    {
        /// <summary>
        /// This is the only member the first class lacks.
        /// </summary>
        [Column("_ID_USER")]
        public int Id { get; set; }
        [Column("_NAME")]
        public string Name { get; set; }
        [Column("_FULLNAME")]
        public string FullName { get; set; }
        [Column("_DATEMODIFITY")]
        public DateTime DateModifity { get; set; }
        [Column("_DATEOFCREATE")]
        public DateTime DateOfCreate { get; set; }
    }
}
