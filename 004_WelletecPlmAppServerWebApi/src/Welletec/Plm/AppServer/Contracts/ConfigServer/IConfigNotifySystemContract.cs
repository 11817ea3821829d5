using Welletec.Plm.AppServer.Contracts.Core;



using System.ServiceModel;

namespace Welletec.Plm.AppServer.Contracts.ConfigServer
{
    /// <summary>
    /// Отвечает за настройки уведомлений
    /// </summary>
    [ServiceContract]
    public interface IConfigNotifySystemContract
    {
        /// <summary>
        /// Получить настройки пользователей.
        /// </summary>
        [OperationContract]
        TableResult GetNotifySettings();
        /// <summary>
        /// Установить настройки оповещения.
        /// </summary>
        [OperationContract]
        void SetNotifySettings(int code, int initiator, int executor, int subscriber, int checker);
        /// <summary>
        /// Установить отдельные настройки для пользователя.
        /// </summary>
        [OperationContract]
        void SetIgnoreNotifyUser(int code, int userId, int initiator, int executor, int subscriber, int checker);
        /// <summary>
        /// Удалить пользователя из отдельных настроек оповещения.
        /// </summary>
        [OperationContract]
        void DelIgnoreNotifyUser(int code, int userId);
        /// <summary>
        /// Получить список пользователей в отдельных настройках оповещения.
        /// </summary>
        [OperationContract]
        TableResult GetIgnoreNotifyUsers(int code);
    }
}
