using AppServer.Contracts.Enums.Workflow;

namespace Welletec.Plm.AppServer.WebApi.DTO.WorkFlow.Workflow
{
    /// <summary>
    /// Параметры метода создания стадии с типом "Согласование".
    /// </summary>
    public class CreateStageInputDto
    {
        /// <summary>
        /// Описание задания.
        /// </summary>
        public string Task { get; set; }
        /// <summary>
        /// Nullable; the same value is read back from _CRITICALTERM in
        /// GetInfoAboutMultiTaskOutputDto.
        /// </summary>
        public int? CriticalTerm { get; set; }

        /// <summary>
        /// Плановая дата выполнения.
        /// </summary>
        public DateTime? DatePlan { get; set; }

        /// <summary>
        /// Признак, указывающий на то, что есть возможность отменить выдачу результата и вернуться к выбору результата выдачи.
        /// </summary>
        public bool CanControl { get; set; }

        /// <summary>
        /// Признак активности стадии.
        /// </summary>

        public bool IsActive { get; set; }

        /// <summary>
        /// Идентификатор роли, согласно которой формируется состав исполнителей стадии.
        /// </summary>
        public int? RoleId { get; set; }

        /// <summary>
        /// Performer user id, nullable like RoleId.
        /// </summary>
        public int? UserId { get; set; }

        /// <summary>
        /// Идентификатор маршрута.
        /// </summary>
        public int RouteId { get; set; }

        /// <summary>
        /// Whether the stage type may be converted later, as in CreateSubFlowInputDto.
        /// </summary>
        public bool CanTransform { get; set; }

        /// <summary>
        /// Выдержка времени от начала процесса согласования.
        /// </summary>
        public int? TimeConstraint { get; set; }

        /// <summary>
        /// BpEnd - от конца БП; BpStart - от начала БП; Unknown - неизвестен
        /// </summary>
        public LimitPointTypes FromBpStart { get; set; }
    }
}
