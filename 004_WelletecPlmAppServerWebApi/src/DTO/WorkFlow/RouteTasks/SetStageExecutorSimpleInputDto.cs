using Welletec.Plm.AppServer.WebApi.Enums;
using System.ComponentModel.DataAnnotations;
using Welletec.Plm.AppServer.WebApi.Enums.Workflow;

namespace Welletec.Plm.AppServer.WebApi.DTO.WorkFlow.RouteTasks
{
    /// <summary>
    /// Входные данные для метода установки исполнителя (v2)
    /// </summary>
    public sealed class SetStageExecutorSimpleInputDto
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

        /// <summary>
        /// Проверять зависимость атрибута от прав на БП
        /// </summary>
        public bool CheckAccess { get; set; } = true;

        /// <summary>
        /// Роль исполнителя (вместо должности).
        /// </summary>
        public int? RoleId { get; set; }
    }
}
