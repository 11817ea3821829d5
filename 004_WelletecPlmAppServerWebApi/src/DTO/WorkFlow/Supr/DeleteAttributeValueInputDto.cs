/*
 * Carries the identifier of one attribute value for a delete request.
 */
using Microsoft.AspNetCore.Mvc;

namespace Welletec.Plm.AppServer.WebApi.DTO.WorkFlow.Supr;

public class DeleteAttributeValueInputDto
{
    public int AttrValueId { get; set; }
}
