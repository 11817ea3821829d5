using Welletec.Plm.AppServer.WebApi.Enums;
using System.ComponentModel.DataAnnotations;
using Welletec.Plm.AppServer.WebApi.Enums.Workflow;

namespace Welletec.Plm.AppServer.WebApi.DTO.WorkFlow.RouteTasks
{
    /// <summary>
    /// ParentObjectId is optional, and the result row returns it from the _LINK_ID column.
    /// </summary>
    public sealed class AddStageDocumentsInputDto
    {
        /// <summary>
        /// Идентификатор объекта из PLM
        /// </summary>
        [Required]
        public int ObjectId { get; set; }

        /// <summary>
        /// Идентификатор конструктива из PLM
        /// </summary>
        public int? ParentObjectId { get; set; }
    }
}
