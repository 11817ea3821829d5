/*
 * Client session contract with identifiers, client address, last call time in UTC, and state
 * stored per type.
 */
using System;

namespace Welletec.Plm.AppServer.Service
{
    public interface IClientSession
    {
        string Id { get; }

        Guid DbSessionId { get; }

        DateTime LastCallUtc { get; }

        string ClientAddress { get; }

        void SetState<T>(T state);

        T GetOrAddState<T>() where T : class, new();

        bool TryGetState<T>(out T state);
    }
}
