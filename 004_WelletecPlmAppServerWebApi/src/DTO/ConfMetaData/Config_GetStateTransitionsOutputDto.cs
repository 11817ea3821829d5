/*
 * Describes one state transition of a type, giving the type and both states by int id and again by
 * name.
 */
using Welletec.Plm.Common.Mapping;

namespace Welletec.Plm.AppServer.WebApi.DTO.ConfMetaData
{
    public class Config_GetStateTransitionsOutputDto
    {
        [Column("_ID")]
        public int Id { get; set; }

        [Column("_ID_TYPE")]
        public int TypeId { get; set; }

        [Column("_ID_STATE")]
        public int StateId { get; set; }

        [Column("_ID_NEXTSTATE")]
        public int NextStateId { get; set; }

        [Column("_TYPE")]
        public string Type { get; set; }

        [Column("_STATE")]
        public string State { get; set; }

        [Column("_NEXTSTATE")]
        public string NextState { get; set; }

        /// <summary>
        /// TransSignRoles is a short here, while AddStateStateInputDto sends TransSignRole as an
        /// int.
        /// </summary>
        [Column("_TRANSSIGNROLES")]
        public short TransSignRoles { get; set; }
    }
}
