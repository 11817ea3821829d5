/*
 * Holds one state transition row, giving the type, the current state and the next state each
 * twice: once as an int id and once as a string name.
 */
using Welletec.Plm.Common.Mapping;

namespace Welletec.Plm.AppServer.WebApi.DTO.MetaData
{
    public class GetStateTransitionsOutputDto
    {
        [Column("_ID")]
        public int Id { get; set; }

        [Column("_ID_TYPE")]
        public int IdType { get; set; }

        [Column("_ID_STATE")]
        public int IdState { get; set; }

        [Column("_ID_NEXTSTATE")]
        public int IdNextState { get; set; }

        [Column("_TYPE")]
        public string Type { get; set; }

        [Column("_STATE")]
        public string State { get; set; }

        [Column("_NEXTSTATE")]
        public string NextState { get; set; }

        /// <summary>
        /// TransSignRoles is a plain int, taken as is from its column.
        /// </summary>
        [Column("_TRANSSIGNROLES")]
        public int TransSignRoles { get; set; }
    }
}
