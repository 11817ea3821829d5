/*
 * Row of privilege information for object versions. Each property is filled from the column named
 * in its Column attribute, for example _ID_VERSION into IdVersion.
 */
using Welletec.Plm.Common.Mapping;

namespace Welletec.Plm.AppServer.WebApi.DTO.ObjectPrivileges
{
    /// <see cref="GetInfoAboutVersionsPrivilegesOutputDto"/>
    public class GetInfoAboutVersionsPrivileges2OutputDto
    {
        [Column("_ID_VERSION")]
        public int IdVersion { get; set; }

        [Column("_ID")]
        public int Id { get; set; }

        [Column("_NAME")]
        public string Name { get; set; }

        [Column("_FULLNAME")]
        public string FullName { get; set; }

        /// <summary>
        /// Four access levels are kept apart here: the current one, a default, a maximum and an
        /// appointed one. Each is read as a plain int from its own column.
        /// </summary>
        [Column("_ACCESSLEVEL")]
        public int AccessLevel { get; set; }

        [Column("_DEFACCESSLEVEL")]
        public int DefAccessLevel { get; set; }

        [Column("_MAXACCESSLEVEL")]
        public int MaxAccessLevel { get; set; }

        [Column("_APPOINTEDACCESSLEVEL")]
        public int AppointedAccessLevel { get; set; }

        /// <summary>
        /// Label is a numeric id; its display text comes separately in LabelName.
        /// </summary>
        [Column("_LABEL")]
        public int Label { get; set; }

        [Column("_LABEL_NAME")]
        public string LabelName { get; set; }

        [Column("_TYPE")]
        public int Type { get; set; }
    }
}
