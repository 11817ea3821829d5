/*
 * Carries the identifier of a single attribute for a delete request.
 */
using Microsoft.AspNetCore.Mvc;

namespace Welletec.Plm.AppServer.WebApi.DTO.WorkFlow.Supr;

public class DeleteAttributeInputDto
{
    public int AttrId { get; set; }
}
