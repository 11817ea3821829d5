using System.Net.Http;
using System.Net.Http.Json;
using System.Threading.Tasks;

namespace Welletec.Plm.AppServer.HttpClients.NotificationSystem
{
    /// <summary>
    /// Client of the notification server's transport API (TRANSPORT_API_URL): formal messages go as one JSON
    /// array of XML strings to POST api/messages/send-formal-message. A refused call throws HttpRequestException.
    /// </summary>
    public class TransportApiHttpClient : ITransportApiHttpClient
    {
        public const string SEND_FORMAL_MESSAGE_ENDPOINT = "api/messages/send-formal-message";

        private readonly HttpClient _httpClient;

        public TransportApiHttpClient(HttpClient httpClient)
        {
            _httpClient = httpClient;
        }

        public async Task MessagesSendFormalMessageAsync(string[] messages)
        {
            using var response = await _httpClient.PostAsJsonAsync(SEND_FORMAL_MESSAGE_ENDPOINT, messages);
            response.EnsureSuccessStatusCode();
        }
    }
}
