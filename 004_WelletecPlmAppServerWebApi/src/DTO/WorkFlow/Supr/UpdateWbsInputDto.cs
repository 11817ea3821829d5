/*
 * Request body that places one task under another, at a given position among that parent's
 * children.
 */
using Welletec.Plm.AppServer.WebApi.Enums;
using System.ComponentModel.DataAnnotations;
using Welletec.Plm.AppServer.WebApi.Enums.Workflow;

namespace Welletec.Plm.AppServer.WebApi.DTO.WorkFlow.Supr
{
    /// <summary>
    /// Входные данные для метода добавления подзадачи
    /// </summary>
    public class UpdateWbsInputDto
    {
        public int ParentId { get; set; }
        public int ChildId { get; set; }
        /// <summary>
        /// The position of the child within its parent's list.
        /// </summary>
        public int ChildPos { get; set; }
    }
}
