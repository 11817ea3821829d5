/*
 * Carries a new proxy's name, module name, condition group id and content bytes. No id is sent,
 * unlike the update request, which has the same fields plus an Id.
 */
using Microsoft.AspNetCore.Mvc;
using System.Data.Common;
using System.Runtime.InteropServices.ComTypes;

using Welletec.Plm.Common;
using Welletec.Plm.AppServer.WebApi.Helpers;
using Welletec.Plm.AppServer.WebApi.Helpers.Dispatcher;
using Welletec.Plm.AppServer.WebApi.Infrastructure;
using Welletec.Plm.AppServer.WebApi.Common;
using Welletec.Plm.Common.Mapping;

namespace Welletec.Plm.AppServer.WebApi.DTO.Integration
{
    public class NewProxyInputDto
    {
        public string? ProxyName { get; set; }
        public string? ModuleName { get; set; }
        public int ConditionGroupId { get; set; }
        public byte[]? Content { get; set; }
    }
}
