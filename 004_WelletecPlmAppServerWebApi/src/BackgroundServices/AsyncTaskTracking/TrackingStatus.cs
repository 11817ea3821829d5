/*
 * Names the tracking states of async tasks, numbered 0 to 4.
 */
namespace Welletec.Plm.AppServer.WebApi.BackgroundServices.AsyncTaskTracking
{
	public enum TrackingStatus
	{
		Tracking = 0,
		ReadyForGenerateServerReport = 1,
		ServerReportGenerated = 2,
		Failed = 3,
		Cancelled = 4
	}
}
