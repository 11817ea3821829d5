/*
 * Client contract that sends a batch of formal messages given as strings and is awaited through
 * the returned Task.
 */
using Microsoft.Extensions.Logging;
using Microsoft.Extensions.Options;
using System.Net.Http;
using System.Threading.Tasks;
using Welletec.Plm.AppServer.Notification;
using CSharpFunctionalExtensions;

namespace Welletec.Plm.AppServer.HttpClients.NotificationSystem
{
    public interface ITransportApiHttpClient
    {
        Task MessagesSendFormalMessageAsync(string[] messages);
    }
}
