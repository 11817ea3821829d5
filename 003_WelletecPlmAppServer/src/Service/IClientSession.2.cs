using System;
using Welletec.Plm.AppServer.Notification;
using Welletec.Plm.AppServer.Service;
using Welletec.Plm.DbAccess;

namespace Welletec.Plm.AppServer.Service
{
    /// <summary>
    /// Per-client session state on the server.
    /// </summary>
    public interface IClientSession
    {
        /// <summary>
        /// Идентификатор сессии. Не равен списывку подключения dbSessionId
        /// </summary>
        string Id { get; }

        /// <summary>
        /// Идентификатор сессии подключения к базе данных
        /// </summary>
        Guid DbSessionId { get; }

        /// <summary>
        /// Дата и время UTC последнего вызова
        /// </summary>
        DateTime LastCallUtc { get; }

        /// <summary>
        /// Адрес клиента, от которого получен вызов
        /// </summary>
        string ClientAddress { get; }

        /// <summary>
        /// Stores typed state in the session, one value per type.
        /// </summary>
        void SetState<T>( T state );
        /// <summary>
        /// Returns the stored state of type T, creating it with its parameterless constructor when
        /// absent.
        /// </summary>
        T GetOrAddState<T>() where T : class, new();
        bool TryGetState<T>( out T state );
    }
}
