/*
 * Exposes the current UTC time behind an interface rather than a static clock.
 */
using System;
using Welletec.Plm.HealthCheck.Client;

namespace Welletec.Plm.AppServer.Metadata.Cache
{
    public interface ITimeProvider
    {
        DateTime UtcNow { get; }
    }

}
