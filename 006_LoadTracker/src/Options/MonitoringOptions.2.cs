/*
 * Monitoring settings fetched from the COD service: the listen port and the status-poll interval
 * in seconds.
 */
namespace LoadTracker.Options;

public record MonitoringOptions
{
    public int MonitorPort { get; set; } = 5860;

    public int AvailableCheckInterval { get; set; } = 10;
}
