using Welletec.Plm.Common.Mapping;

namespace Welletec.Plm.AppServer.WebApi.DTO.WorkFlow.OrgStructure
{
    /// <summary>
    /// Выходной DTO IsLeaderOfUnit.
    /// </summary>
    public class IsLeaderOfUnitOutputDto
    {
        /// <summary>
        /// Флаг, руководитель ли подразделения объекта.
        /// </summary>
        [Column("_ISCHIEF")]
        public short IsChief { get; set; }
    }
}
