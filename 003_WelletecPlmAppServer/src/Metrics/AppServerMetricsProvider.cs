/*
 * Computes session statistics from the session manager each time a property is read, without
 * caching: the total count, the sessions called within the last ten minutes, and the counts per
 * database.
 */
using Welletec.Plm.AppServer.Service;

namespace Welletec.Plm.AppServer.Metrics;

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
	/// Sessions without a database are skipped. The rest are grouped by database name, so two
	/// sessions on one database give that name a count of 2.
	/// </summary>
	public Dictionary<string, int> DbSessionCount => _sessionManager.GetAllSessions()
		.Where(s => s.Database is not null)
		.GroupBy(s => s.Database!.DatabaseName)
		.ToDictionary(g => g.Key, g => g.Count());
}
