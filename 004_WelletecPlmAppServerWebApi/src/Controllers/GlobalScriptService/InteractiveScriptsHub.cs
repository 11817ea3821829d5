using Microsoft.AspNetCore.Authorization;
using Microsoft.AspNetCore.SignalR;
using Welletec.Plm.AppServer.WebApi.DTO.GlobalScriptService;

namespace Welletec.Plm.AppServer.WebApi.Controllers.GlobalScriptService;

/// <summary>
/// SignalR-хаб для взаимодействия с запросами интерактивных GlobalScript'ов.
/// Клиент (например, Thin Client) подключается к этому хабу, чтобы получать запросы при обработке GlobalScript'ов в локальном режиме.
/// </summary>
public sealed class InteractiveScriptsHub : Hub
{
    private readonly GSSFacade _gssFacade;

    public InteractiveScriptsHub(GSSFacade gssFacade)
    {
        _gssFacade = gssFacade ?? throw new ArgumentNullException(nameof(gssFacade));
    }

    /// <summary>
    /// Возвращает имя группы, соответствующее данному запуску.
    /// </summary>
    public static string GetRunGroupName(Guid runId) => $"gss-run-{runId:D}";

    /// <summary>
    /// Присоединяется к группе данного запуска, чтобы получать запросы с сервера.
    /// После присоединения отправляет клиенту (PUSH) список еще не отвеченных запросов, если таковые есть.
    /// </summary>
    /// <param name="runId">GUID запуска.</param>
    /// <param name="callbackServerAddress">Адрес для доступа к текущему серверу извне (если не задан, то определяется сервером, опционально).</param>
    public async Task JoinRun(Guid runId, string? callbackServerAddress)
    {
        // Only the second tuple item, the result envelope, is used. The pending requests are
        // fetched before joining, so an unknown or failing run raises a HubException and the
        // connection never joins the group.
        var envelope = (await _gssFacade.GetInteractionRequestsAsync(runId, callbackServerAddress)).Item2;
        if (envelope.HasError)
        {
            // HubException messages reach the calling client, so the facade's error text is what
            // the client sees.
            throw new HubException(envelope.Error);
        }
        
        // The connection joins only after the fetch has succeeded.
        await Groups.AddToGroupAsync(Context.ConnectionId, GetRunGroupName(runId));
        // Unanswered requests go only to the caller, one message per request, in the order the
        // facade returned them. An empty list sends nothing.
        foreach (var request in envelope.Result)
        {
            await Clients.Caller.SendAsync("InteractionRequested", request);
        }
    }

    /// <summary>
    /// Отсоединяется от группы данного запуска, перестает получать запросы с сервера для него.
    /// </summary>
    public async Task LeaveRun(Guid runId)
    {
        // The facade is not consulted here, so this works for any run id.
        await Groups.RemoveFromGroupAsync(Context.ConnectionId, GetRunGroupName(runId));
    }

    /// <summary>
    /// Отправляет ответ на интерактивный запрос (требуемый для дальнейшей обработки GlobalScript'а).
    /// </summary>
    /// <param name="batchGuid">GUID партии интерактивных запросов.</param>
    /// <param name="interactionGuid">GUID интерактивного запроса, к которому относится данный ответ.</param>
    /// <param name="dto">Ответ на интерактивный запрос.</param>
    public async Task AnswerInteraction(Guid batchGuid, Guid interactionGuid, InteractiveScriptAnswerInputDto dto)
    {
        var envelope = (await _gssFacade.AnswerInteractionAsync(batchGuid, interactionGuid, dto)).Item2;
        if (envelope.HasError)
        {
            // A failed answer surfaces to the client as an error on this invocation. A successful
            // answer returns no payload.
            throw new HubException(envelope.Error);
        }
    }
}
