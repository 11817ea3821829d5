/*
 * Updates the proxy given by Id with a name, module name, condition group id and content bytes,
 * the same fields as a new proxy plus the Id.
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
    public class UpdateProxyInputDto
    {
        public int Id { get; set; }
        public string? ProxyName { get; set; }
        public string? ModuleName { get; set; }
        public int ConditionGroupId { get; set; }
        public byte[]? Content { get; set; }
    }
}
