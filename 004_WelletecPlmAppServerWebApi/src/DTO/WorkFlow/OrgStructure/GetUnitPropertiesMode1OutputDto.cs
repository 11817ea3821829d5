/*
 * Maps the mode 1 unit properties row, which adds a department id and name and reads
 * _ID_DEPARTMENT and _LEADER through plain Column into non-nullable ints.
 */
using Welletec.Plm.Common.Mapping;

namespace Welletec.Plm.AppServer.WebApi.DTO.WorkFlow.OrgStructure
{
    /// <summary>
    /// Свойства организационной единицы (режим 1).
    /// </summary>
    public class GetUnitPropertiesMode1OutputDto
    {
        [ColumnNullable("_NAME")]
        public string Name { get; set; }

        [ColumnNullable("_DESCRIPTION")]
        public string Description { get; set; }

        [Column("_ID_DEPARTMENT")]
        public int IdDepartment { get; set; }

        [ColumnNullable("_NAME_DEPARTMENT")]
        public string NameDepartment { get; set; }

        [ColumnNullable("_CODE")]
        public string Code { get; set; }

        /// <summary>
        /// Leader is an int, not int?, so this row holds no null leader value.
        /// </summary>
        [Column("_LEADER")]
        public int Leader { get; set; }
    }
}
