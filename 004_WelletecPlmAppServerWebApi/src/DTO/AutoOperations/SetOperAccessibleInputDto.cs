/*
 * Request body with one required flag that says whether an operation may be used.
 */
using System.ComponentModel.DataAnnotations;

namespace Welletec.Plm.AppServer.WebApi.DTO.AutoOperations;

public sealed class SetOperAccessibleInputDto
{
    /// <summary>
    /// Доступна для использования
    /// </summary>
    [Required]
    public bool IsAccessible { get; set; }
}
