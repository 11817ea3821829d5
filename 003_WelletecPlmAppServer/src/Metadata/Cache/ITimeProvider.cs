/*
 * Gives the current UTC time through an interface rather than a direct clock read.
 */
using System;

namespace Welletec.Plm.AppServer.Metadata.Cache
{
    public interface ITimeProvider
    {
        DateTime UtcNow { get; }
    }
}
