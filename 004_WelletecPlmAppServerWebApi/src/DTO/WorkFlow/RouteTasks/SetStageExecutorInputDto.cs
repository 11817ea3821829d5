using Welletec.Plm.AppServer.WebApi.Enums;
using System.ComponentModel.DataAnnotations;
using Welletec.Plm.AppServer.WebApi.Enums.Workflow;

namespace Welletec.Plm.AppServer.WebApi.DTO.WorkFlow.RouteTasks
{
    /// <summary>
    /// Входные данные для метода установки исполнителя
    /// </summary>
    public sealed class SetStageExecutorInputDto
    {
        /// <summary>
        /// Идентификатор пользователя
        /// </summary>
        /// <remarks> 
        /// Должен быть задан UserId или PostId 
        /// </remarks> 
        public int? UserId { get; set; }

        /// <summary>
        /// Идентификатор должности
        /// </summary>
        /// <remarks> 
        /// Должен быть задан UserId или PostId 
        /// </remarks> 
        public int? PostId { get; set; }
    }
}
