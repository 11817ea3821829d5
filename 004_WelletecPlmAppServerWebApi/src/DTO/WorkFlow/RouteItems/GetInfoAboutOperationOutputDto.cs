/*
 * Describes one automatic operation of a stage. Its column-backed properties cover name, type,
 * flags, script text, variable text, ordering and an optional condition stage. Variables starts as
 * an empty list and carries no Column attribute.
 */
using AppServer.Contracts.Enums.Workflow;
using Welletec.Plm.AppServer.WebApi.Enums.Workflow;
using Welletec.Plm.Common.Mapping;

namespace Welletec.Plm.AppServer.WebApi.DTO.WorkFlow.RouteItems
{
    public sealed class GetInfoAboutOperationOutputDto
    {
        /// <summary>
        /// Id has no Column attribute, unlike the other scalar properties here.
        /// </summary>
        public int Id { get; set; }
        [Column("_NAME")]
        public string Name { get; set; }
        [Column("_TYPE")]
        public AutoOperationTypes AutoOperationType { get; set; }
        [Column("_IS_ACCESSIBLE")]
        public bool IsAccessible { get; set; }
        [Column("_IS_SYSTEM")]
        public bool IsSystem { get; set; }
        [Column("_IS_WAIT")]
        public bool IsWait { get; set; }
        [Column("_ACTION")]
        public string ScriptText { get; set; }
        [Column("_VARIABLE")]
        public string VariablesText { get; set; }
        [Column("_ID_OPER_DESCR")]
        public int OperationDescriptionId { get; set; } // BpOperDescFields
        /// <summary>
        /// ConditionStageId is nullable, so an operation without a condition stage maps to null.
        /// </summary>
        [Column("_ID_COND_OPER")]
        public int? ConditionStageId { get; set; }
        /// <summary>
        /// Order is a plain int read from _OPER_ORDER.
        /// </summary>
        [Column("_OPER_ORDER")]
        public int Order { get; set; }

        /// <summary>
        /// Список переменных. Заполняется отдельно. Так как нет в запросе.
        /// </summary>
        public List<AutoOperationVariable> Variables { get; set; } = new List<AutoOperationVariable>();
    }
}
