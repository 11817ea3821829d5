/*
 * Request body carrying the new value of a process variable.
 */
using System.ComponentModel.DataAnnotations;

namespace Welletec.Plm.AppServer.WebApi.DTO.WorkFlow.RouteItems
{
    /// <summary>
    /// Required with AllowEmptyStrings false makes validation reject null, empty and
    /// whitespace-only values.
    /// </summary>
    public sealed class UpdateRouteItemVariable
    {
        /// <summary>
        /// Новое значение переменной процесса.
        /// </summary>
        [Required(AllowEmptyStrings = false)]
        public string NewValue { get; set; }
    }
}
