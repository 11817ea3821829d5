using Welletec.Plm.AppServer.WebApi.Enums.Workflow;
using System.ComponentModel.DataAnnotations;

namespace Welletec.Plm.AppServer.WebApi.DTO.WorkFlow.Workflow
{
    /// <summary>
    /// Параметры метода создания стадии с типом "Параллельное рассмотрение (множественное задание)".
    /// </summary>
    public class CreateMultiTaskInputDto
    {
        /// <summary>
        /// Идентификатор маршрута.
        /// </summary>
        public int RouteId { get; set; }

        /// <summary>
        /// Описание задания.
        /// </summary>
        public string Task { get; set; }

        /// <summary>
        /// Выдержка времени.
        /// </summary>
        public int? TimeLimit { get; set; }

        /// <summary>
        /// Плановая дата выполнения.
        /// </summary>
        public DateTime? PlanEnd { get; set; }

        /// <summary>
        /// Признак, указывающий на то, что есть возможность отменить выдачу результата и вернуться к выбору результата выдачи.
        /// </summary>
        public bool CanControl { get; set; }

        /// <summary>
        /// Признак активности стадии.
        /// </summary>
        public bool IsActive { get; set; }

        /// <summary>
        /// Выдержка времени от начала процесса согласования.
        /// </summary>
        public int? TimeConstraint { get; set; }

        /// <summary>
        /// BpEnd - от конца БП; BpStart - от начала БП; Unknown - неизвестен
        /// </summary>
        public LimitPointTypes CheckBpStart { get; set; }

        /// <summary>
        /// Процент или число согласований, необходимых для выдачи результата стадией.
        /// </summary>
        public int Quorum { get; set; }

        /// <summary>
        /// Принудительное согласование.
        /// </summary>
        public bool RejectImmediate { get; set; }

        /// <summary>
        /// SubjectWhoAppointed - исполнитель; Group - группа исполнителей; Author - автор задания; NobodyChecked - выбор не производится
        /// </summary>
        public AppointerWorkers AppointerWorkers { get; set; }

        /// <summary>
        /// Процент или число согласований, необходимых для выдачи результата стадией.
        /// </summary>
        [Range(1, 2)]
        public QuorumUnits QuorumUnit { get; set; } = QuorumUnits.Percentage;
    }
}
