/*
 * Sets the three abilities of the proxy given by ProxyId. Each bool is false unless the request
 * sets it, so an omitted ability is sent as false.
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
    public class SetProxyAbilityInputDto
    {
        public int ProxyId{ get; set; }
        public bool CanCreateFiles { get; set; }
        public bool CanOpenFiles { get; set; }
        public bool CanReadFiles { get; set; }
    }
}
