/*
 * Maps one result row to a task kind and its count; _TASK_TYPE is read into the
 * UnreceivedTaskQuantityTypes enum rather than kept as an int.
 */
using Welletec.Plm.AppServer.WebApi.Enums.Navigator;
using Welletec.Plm.Common.Mapping;

namespace Welletec.Plm.AppServer.WebApi.DTO.Navigator
{
    /// <summary>
    /// Количество не полученных задач одного вида.
    /// </summary>
    public class GetUnreceivedTasksQuantOutputDto
    {
        [Column("_TASK_TYPE")]
        public UnreceivedTaskQuantityTypes Type { get; set; }

        [Column("_QUANTITY")]
        public int Quantity { get; set; }
    }
}
