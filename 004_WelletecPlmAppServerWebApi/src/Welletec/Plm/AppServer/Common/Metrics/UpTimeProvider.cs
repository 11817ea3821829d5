/*
 * Reports two uptimes. Server uptime counts from this process's start time, captured in UTC when
 * the provider is built. System uptime counts from the StartTime of the given system info
 * provider, read again on each call.
 */
using System;
using System.Diagnostics;

namespace Welletec.Plm.AppServer.Common.Metrics
{
    public class UpTimeProvider
    {
        private readonly ISystemInfoProvider _systemInfoProvider;
        
        private readonly DateTimeOffset ServerStartTime;

        public UpTimeProvider(ISystemInfoProvider systemInfoProvider)
        {
            using (var process = Process.GetCurrentProcess())
            {
                ServerStartTime = process.StartTime.ToUniversalTime();
                _systemInfoProvider = systemInfoProvider;
            }
        }

        public TimeSpan GetServerUpTime()
        {
            return DateTime.UtcNow - ServerStartTime;
        }

        public TimeSpan GetSystemUpTime()
        {
            return DateTime.UtcNow - _systemInfoProvider.StartTime;
        }
    }
}
