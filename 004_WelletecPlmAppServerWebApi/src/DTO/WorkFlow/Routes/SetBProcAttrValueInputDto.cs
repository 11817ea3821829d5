/*
 * Carries an attribute value, which is rejected when null or blank, and an access-check flag that
 * defaults to true.
 */
using System.ComponentModel.DataAnnotations;

namespace Welletec.Plm.AppServer.WebApi.DTO.WorkFlow.Routes;

public sealed class SetBProcAttrValueInputDto
{
    [Required]
    public string Value { get; set; }

    public bool CheckAccess { get; set; } = true;
}
