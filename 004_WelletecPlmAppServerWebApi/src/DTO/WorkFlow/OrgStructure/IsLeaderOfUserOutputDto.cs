using Welletec.Plm.Common.Mapping;

namespace Welletec.Plm.AppServer.WebApi.DTO.WorkFlow.OrgStructure
{
    /// <summary>
    /// Выходной DTO IsLeaderOfUser.
    /// </summary>
    public class IsLeaderOfUserOutputDto
    {
        /// <summary>
        /// Флаг, руководитель ли подразделения основной должности объекта.
        /// </summary>
        [Column("_ISCHIEF")]
        public short IsChief { get; set; }

        /// <summary>
        /// Флаг, руководитель ли подразделения хотя бы одной из должностей объекта.
        /// </summary>
        [Column("_IS_CHIEF_BY_ALL_POSITIONS")]
        public short IsChiefByAllPositions { get; set; }
    }
}
