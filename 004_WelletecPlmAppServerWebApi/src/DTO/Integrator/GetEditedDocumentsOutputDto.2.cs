/*
 * Output row for an edited document file. It gives the link to the parent, with the parent's type,
 * product and version, then the version id with its own type, product and version. The stored and
 * local file names follow, with the use case id and a status int. GetOpenedFilesOutputDto has the
 * same members and columns.
 */
using Welletec.Plm.Common.Mapping;
using System;

namespace Welletec.Plm.AppServer.WebApi.DTO.Integrator
{
    public class GetEditedDocumentsOutputDto
    {
        /// <summary>
        /// IdLink, IdUseCase and Status have same-named members in SetFileStatusInputDto.
        /// </summary>
        [Column("_ID_LINK")]
        public int IdLink { get; set; }
        [Column("_LINKTYPE")]
        public string LinkType { get; set; }
        [Column("_ID_PARENT")]
        public int IdParent { get; set; }
        [Column("_PARENT_TYPE")]
        public string ParentType { get; set; }
        [Column("_PARENT_PRODUCT")]
        public string ParentProduct { get; set; }
        [Column("_PARENT_VERSION")]
        public string ParentVersion { get; set; }
        [Column("_ID_VERSION")]
        public int IdVersion { get; set; }
        [Column("_TYPE")]
        public string Type { get; set; }
        [Column("_PRODUCT")]
        public string Product { get; set; }
        [Column("_VERSION")]
        public string Version { get; set; }
        [Column("_FILENAME")]
        public string FileName { get; set; }
        [Column("_LOCALNAME")]
        public string LocalName { get; set; }
        [Column("_ID_USECASE")]
        public int IdUseCase { get; set; }
        /// <summary>
        /// Status is a raw int, and no meaning is assigned to its values here.
        /// </summary>
        [Column("_STATUS")]
        public int Status { get; set; }

    }
}
