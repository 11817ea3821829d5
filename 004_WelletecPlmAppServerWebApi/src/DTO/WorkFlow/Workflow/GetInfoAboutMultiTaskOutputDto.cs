using Welletec.Plm.AppServer.WebApi.Enums.Workflow;
using Welletec.Plm.Common.Mapping;

namespace Welletec.Plm.AppServer.WebApi.DTO.WorkFlow.Workflow
{
    /// <summary>
    /// Параметры информации о множественном задании.
    /// </summary>
    public class GetInfoAboutMultiTaskOutputDto
    {
        /// <summary>
        /// Идентификатор
        /// </summary>
        [Column("_ID_STAGE")]
        public int StageId { get; set; }

        /// <summary>
        /// Идентификатор маршрута.
        /// </summary>
        [Column("_ID_ROUTE")]
        public int RouteId { get; set; }

        /// <summary>
        /// Описание задания.
        /// </summary>
        [Column("_TASK")]
        public string? Task { get; set; }

        /// <summary>
        /// Критический срок для завершения стадии. Если не определен - стадия отображается серым цветом.
        /// </summary>
        [Column("_CRITICALTERM")]
        public int? CriticalTerm { get; set; }

        /// <summary>
        /// Плановая дата выполнения.
        /// </summary>
        [Column("_DATE_EXECUTION_PLAN")]
        public DateTime? DateExecutionPlan { get; set; }

        /// <summary>
        /// Дата и время запуска стадии.
        /// </summary>
        [Column("_DATE_START")]
        public DateTime? DateStart { get; set; }

        /// <summary>
        /// Дата и время завершения стадии.
        /// </summary>
        [Column("_DATE_STOP")]
        public DateTime? DateStop { get; set; }

        /// <summary>
        /// Non-nullable bool, unlike the nullable dates and counts around it. Each property is tied
        /// to its result column by the Column string, not by the property name, so the attribute
        /// text must match the column when either is renamed.
        /// </summary>
        [Column("_POSSIBLE_DEACTUATED")]
        public bool PossibleDeactuated { get; set; }

        /// <summary>
        /// Признак выдачи результата.
        /// </summary>
        [Column("_ACTUATED")]
        public bool Actuated { get; set; }

        /// <summary>
        /// Признак текущего состояния стадии.
        /// </summary>
        [Column("_STATE")]
        public StageStates State { get; set; }

        /// <summary>
        /// Выдержка времени.
        /// </summary>
        [Column("_TIME_PLAN")]
        public int? TimePlan { get; set; }

        /// <summary>
        /// BpEnd - от конца БП; BpStart - от начала БП; Unknown - неизвестен
        /// </summary>
        [Column("_FROM_BPSTART")]
        public LimitPointTypes FromBPStart { get; set; }

        /// <summary>
        /// Идентификатор ТБП стадии подпроцесса
        /// или
        /// идентификатор поджузла для входной и выходной стадии подпроцесса
        /// </summary>
        [Column("_ID_TBP_STAGE")]
        public int? TBPStageId { get; set; }

        /// <summary>
        /// Процент или число согласований, необходимых для выдачи результата стадией.
        /// </summary>
        [Column("_QUORUM")]
        public int Quorum { get; set; }

        /// <summary>
        /// Процент или число согласований, необходимых для выдачи результата стадией.
        /// </summary>
        [Column("_QUORUM_UNIT")]
        public QuorumUnits QuorumUnit { get; set; }

        /// <summary>
        /// Принудительное согласование.
        /// </summary>
        [Column("_REJECT_IMMEDIATE")]
        public bool RejectImmediate { get; set; }

        /// <summary>
        /// Тип выбора исполнителей.
        /// </summary>
        [Column("_APPOINTER_WORKERS")]
        public AppointerWorkers AppointerWorkers { get; set; }

        /// <summary>
        /// Count of a executor
        /// </summary>
        [Column("_NUMB")]
        public int? Numb { get; set; }
        /// <summary>
        /// Non-nullable bool read from _RECEIVED. Like Numb and Resolution next to it, it describes
        /// a single executor rather than the stage, so each returned row carries one executor's
        /// data alongside the shared stage fields.
        /// </summary>
        [Column("_RECEIVED")]
        public bool Received { get; set; }
        /// <summary>
        /// Resolution for a executor
        /// </summary>
        [Column("_RESOLUTION")]
        public string? Resolution { get; set; }
    }
}
