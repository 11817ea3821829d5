using Welletec.Plm.AppServer.WebApi.Enums;
using System.ComponentModel.DataAnnotations;
using Welletec.Plm.AppServer.WebApi.Enums.Workflow;

namespace Welletec.Plm.AppServer.WebApi.DTO.WorkFlow.RouteTasks
{
    /// <summary>
    /// Входные данные для метода установки текста задачи БП
    /// </summary>
    public sealed class SetStageTaskInputDto
    {
        /// <summary>
        /// Новый текст задачи
        /// </summary>
        public string NewTaskText { get; set; }
    }
}
