using AppServer.Contracts.Enums.Workflow;

namespace Welletec.Plm.AppServer.WebApi.DTO.WorkFlow.Workflow
{
    /// <summary>
    /// Параметры метода создания стадии "Подпроцесс".
    /// </summary>
    public class CreateSubFlowInputDto
    {
        /// <summary>
        ///Идентификатор маршрута.
        /// </summary>
        public int RouteId { get; set; }

        /// <summary>
        /// идентификатор маршрута подпроцесса.
        /// </summary>
        public int TRouteId { get; set; }

        /// <summary>
        /// Идентификатор выбранной роли. Выбор исполнителя осуществляется согласно назначениям выбранной роли. Данный параметр не используется, если определен Userid
        /// </summary>
        public int? RoleId { get; set; }

        /// <summary>
        /// Идентификатор пользователя, выбранного в качестве исполнителя задания. Выбор исполнителя на основании роли не осуществляется.
        /// Определение параметра исключает определение параметра RoleId
        /// </summary>
        public int? UserId { get; set; }

        /// <summary>
        /// Описание задания.
        /// </summary>
        public string Task { get; set; }

        /// <summary>
        /// Выдержка времени.
        /// </summary>
        public int TimeLimit { get; set; }

        /// <summary>
        /// Плановая дата выполнения.
        /// </summary>
        public DateTime? PlanEnd { get; set; }

        /// <summary>
        /// Признак, указывающий на то, что стадия в процессе работы может быть отменена.
        /// </summary>
        public bool CanControl { get; set; }

        /// <summary>
        /// Признак активности стадии.
        /// </summary>
        public bool Active { get; set; }

        /// <summary>
        /// Признак, указывающий на то, что используется не системная выдержка времени, а выдержка времени из выражения условия, которое вычисляется на основе значений атрибутов объекта из промежутка цепочки входящих связей.
        /// </summary>
        public bool CanStopWith { get; set; }

        /// <summary>
        /// Признак, указывающий на то, что можно выполнить преобразование типа стадии.
        /// </summary>
        public bool CanTransform { get; set; }

        /// <summary>
        /// Plain int, unlike the nullable TimeConstraint in CreateStageInputDto and
        /// CreateMultiTaskInputDto, so a request that omits it binds as 0 rather than null, and a
        /// zero cannot be told apart from an absent value. TimeLimit above behaves the same way.
        /// </summary>
        public int TimeConstraint { get; set; }

        /// <summary>
        /// BpEnd - от конца БП; BpStart - от начала БП; Unknown - неизвестен
        /// </summary>
        public LimitPointTypes FromBpStart { get;set; }
    }
}
