/*
 * State row with id, name, alias and numeric flags, each property tagged with the column it is
 * paired with.
 */
using Welletec.Plm.Common.Mapping;

namespace Welletec.Plm.AppServer.WebApi.DTO.ConfMetaData
{
    public class GetTypeStatesOutputDto
    {
        [Column("_ID")]
        public int Id { get; set; }

        [Column("_NAME")]
        public string Name { get; set; } = null!;

        [Column("_ALIAS")]
        public string Alias { get; set; } = null!;

        /// <summary>
        /// IsVersioning and AllowedSignRoles are shorts, while Inherited is an int.
        /// </summary>
        [Column("_IS_VERSIONING")]
        public short IsVersioning { get; set; }

        [Column("_INHERITED")]
        public int Inherited { get; set; }

        [Column("_ALLOWEDSIGNROLES")]
        public short AllowedSignRoles { get; set; }
    }
}
