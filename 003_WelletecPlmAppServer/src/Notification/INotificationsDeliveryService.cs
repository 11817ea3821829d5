using System.Collections.Generic;
using System.Threading.Tasks;
using Welletec.Plm.DbAccess;


namespace Welletec.Plm.AppServer.Notification
{
    /// <summary>
    /// Сервис доставки уведомлений
    /// </summary>
    internal interface INotificationsDeliveryService
    {
        /// <summary>
        /// Отправка уведомлений
        /// </summary>
        /// <param name="db">Подключение к базе данных</param>
        /// <param name="dbName">Наименование базы данных</param>
        void SendNotifies(DbSession db, string dbName);

        /// <summary>
        ///  Отправка уведомлений по событиям согласования
        /// </summary>
        /// <param name="db">Подключение к базе данных</param>
        /// <param name="notifyCode">Код уведомления</param>
        /// <param name="settings">Настройки генератора уведомлений согласования</param>
        void SendWfNotifies(DbSession db, WFNotifyCode notifyCode, WFNotifyGeneratorSettings settings);

        /// <summary>
        /// Отправить уведомление о замене пользователя
        /// </summary>
        /// <param name="notifyCode">Код уведомления</param>
        /// <param name="currentUser">Текущий пользователь</param>
        /// <param name="userFrom">Заменяемый пользователь</param>
        /// <param name="userTo">Замещающий пользователь</param>
        /// <param name="positions">Должности</param>
        /// <param name="roles">Роли</param>
        /// <param name="privileges">Полномочия</param>
        /// <param name="checkOuts">Объекты на редактировании</param>
        /// <param name="suprTasks">Задания на исполнение</param>
        /// <param name="bprocs">Бизнес-процессы, которыми управляет заменяемый пользователь</param>
        /// <param name="wfTasks">Задания заменяемого</param>
        void SendUserReplacementNofity(NotifyXmlGenerator.NotifyCode notifyCode, UserInfo currentUser, UserInfo userFrom, UserInfo userTo, List<string> positions,List<string> roles, 
            List<(string ContextName, int RealationTypeKey)> privileges, List<string> checkOuts, List<string> suprTasks, List<string> bprocs, List<string> wfTasks);

        /// <summary>
        /// Отправка уведомления по событиям замечаний
        /// </summary>
        /// <param name="db">Подключение к базе данных</param>
        /// <param name="code">Код события</param>
        /// <param name="setting">Настройки</param>
        void SendNoteNotification(DbSession db, WFNotifyCode code, NoteNotifyGeneratorSettings setting);

        /// <summary>
        /// Отправить сообщение (если текущий объект уже является XML-сообщением, то пришлет его как есть)
        /// </summary>
        /// <param name="xmlMessages">XML-сообщения</param>
        Task SendMessagesAsync(IList<string> xmlMessages);
    }
}
