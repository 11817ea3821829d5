using Welletec.Plm.Common.Protect;

namespace Welletec.Plm.AppServer.Protect
{
	/// <summary>
	/// The server's licence, held by one ServerLicense that is acquired at the first check and re-checked by
	/// it every minute.
	/// </summary>
	public static class LicenseManager
	{
		private const int SERVER_FEATURE_ID = 1;
		private static readonly TimeSpan _firstCheckTimeout = TimeSpan.FromSeconds(30);
		private static readonly Lazy<ServerLicense> _serverLicense = new(() =>
		{
			var license = new ServerLicense(SERVER_FEATURE_ID);
			license.Acquire();
			return license;
		});

		/// <summary>
		/// Throws with the licence server's message while the server licence is not held.
		/// </summary>
		public static void CheckServerLicense()
		{
			var license = _serverLicense.Value;
			// Acquire checks on a timer thread; the status stays null until that first check ends.
			if (!SpinWait.SpinUntil(() => license.Status != null, _firstCheckTimeout))
				throw new TimeoutException("Сервер лицензий не ответил");
			if (!license.IsLicenseAcquired)
				throw new InvalidOperationException(license.Status);
		}
	}
}
