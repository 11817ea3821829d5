using System.Threading.Tasks;

namespace Welletec.Plm.AppServer.HttpClients.NotificationSystem
{
    /// <summary>
    /// Контракт взаимодействия сервера PLM с Сервером уведомлений
    /// </summary>
    public interface ITransportApiHttpClient
    {
        /// <summary>
        /// Отправка служебного сообщения
        /// </summary>
        /// <remarks>
        /// Метод использует базу данных "request"
        /// </remarks>
        /// <param name="messages">Массив служебных сообщений в формате XML</param>
        Task MessagesSendFormalMessageAsync(string[] messages);
    }
}
