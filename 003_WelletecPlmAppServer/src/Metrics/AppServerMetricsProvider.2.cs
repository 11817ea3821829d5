/*
 * Derives the session figures for the metrics gauges from SessionManager each time they are read,
 * and caches nothing. It reports the total count, the sessions whose last call falls within ten
 * minutes of UTC now, and per-database counts.
 */
using Welletec.Plm.AppServer.Service;
using System;
using System.Collections.Generic;
using System.Linq;

namespace Welletec.Plm.AppServer.Metrics
{
    public class AppServerMetricsProvider
    {
        private readonly SessionManager _sessionManager;

        public AppServerMetricsProvider(SessionManager sessionManager)
        {
            _sessionManager = sessionManager;
        }

        public int SessionCount => (int)_sessionManager.SessionCount;

        public int ActiveSessionCount => _sessionManager.GetAllSessions()
            .Where(s => DateTime.UtcNow - s.LastCallUtc <= TimeSpan.FromMinutes(10))
            .Count();

        /// <summary>
        /// Sessions without a database are skipped. Two sessions on A and one on B give {A: 2, B:
        /// 1}.
        /// </summary>
        public Dictionary<string, int> DbSessionCount => _sessionManager
            .GetAllSessions()
            .Where(s => s.Database != null)
            .GroupBy(s => s.Database!.DatabaseName)
            .ToDictionary(g => g.Key, g => g.Count());
    }
}
