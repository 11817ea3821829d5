/*
 * Catch-all controller that sends a request with any verb under /Wrpc/... to Proxy. Proxy passes
 * the remaining path and the current HttpContext to WrpcClient for forwarding, and the controller
 * is hidden from API docs.
 */
using Welletec.Plm.AppServer.WebApi.Controllers.Wrpc;
using Microsoft.AspNetCore.Cors;
using Microsoft.AspNetCore.Mvc;

namespace Welletec.Plm.AppServer.WebApi.Controllers;

/// <summary>
///  Controller для проксирования запросов к сервису WRPC
/// </summary>
[Tags("Wrpc")]
[EnableCors("AllowC3DCredentials")]
[Route("[controller]/{**path}")]
[ApiExplorerSettings(IgnoreApi = true)] 
public class WrpcController : ApiController
{
    private readonly WrpcClient _wrpcClient;

    public WrpcController(WrpcClient wrpcClient)
    {
        _wrpcClient = wrpcClient;
    }

    public async Task Proxy(string path)
    {
        await _wrpcClient.SendProxyMethod(HttpContext, path);
    }

}
