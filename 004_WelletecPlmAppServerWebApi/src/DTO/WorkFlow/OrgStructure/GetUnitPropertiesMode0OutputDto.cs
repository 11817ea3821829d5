/*
 * Maps the mode 0 unit properties row, where every column is marked ColumnNullable, including the
 * Parent and LeaderPosition ids typed int?.
 */
using Welletec.Plm.Common.Mapping;

namespace Welletec.Plm.AppServer.WebApi.DTO.WorkFlow.OrgStructure
{
    /// <summary>
    /// Свойства организационной единицы (режим 0).
    /// </summary>
    public class GetUnitPropertiesMode0OutputDto
    {
        [ColumnNullable("_NAME")]
        public string Name { get; set; }

        [ColumnNullable("_DESCRIPTION")]
        public string Description { get; set; }

        [ColumnNullable("_PARENT")]
        public int? Parent { get; set; }

        [ColumnNullable("_PARENTNAME")]
        public string Parentname { get; set; }

        [ColumnNullable("_CODE")]
        public string Code { get; set; }

        [ColumnNullable("_PHONE")]
        public string Phone { get; set; }

        [ColumnNullable("_WEBPAGE")]
        public string Webpage { get; set; }

        /// <summary>
        /// The mode 1 row reads its leader from a non-nullable _LEADER column instead of this
        /// _LEADER_POSITION.
        /// </summary>
        [ColumnNullable("_LEADER_POSITION")]
        public int? LeaderPosition { get; set; }
    }
}
