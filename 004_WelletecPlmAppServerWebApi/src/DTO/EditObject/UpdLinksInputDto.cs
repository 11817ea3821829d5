/*
 * Wraps an array of UpdLinkModel items in a single request body.
 */
using Welletec.Plm.AppServer.Contracts.Models;
using Microsoft.AspNetCore.Mvc;

namespace Welletec.Plm.AppServer.WebApi.DTO.EditObject
{
    public class UpdLinksInputDto
    {
        public UpdLinkModel[] UpdLinksInputModel { get; set; }
    }
}
