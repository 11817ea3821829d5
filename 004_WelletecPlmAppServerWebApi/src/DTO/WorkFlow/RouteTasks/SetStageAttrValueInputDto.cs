using Welletec.Plm.AppServer.WebApi.Enums;
using System.ComponentModel.DataAnnotations;
using Welletec.Plm.AppServer.WebApi.Enums.Workflow;

namespace Welletec.Plm.AppServer.WebApi.DTO.WorkFlow.RouteTasks
{
    /// <summary>
    /// Входные данные для метода установки значения атрибута задачи БП
    /// </summary>
    public sealed class SetStageAttrValueInputDto
    {
        /// <summary>
        /// Новое значение атрибута
        /// </summary>
        public string Value { get; set; }

        /// <summary>
        /// Проверять зависимость атрибута от прав на БП
        /// </summary>
        public bool CheckAccess { get; set; } = true;
    }
}
