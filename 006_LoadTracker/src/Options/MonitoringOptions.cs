namespace LoadTracker.Options;

public record MonitoringOptions
{
  /// <summary>
  /// Port the HTTP endpoints listen on, read in Program.
  /// </summary>
  public int MonitorPort { get; set; } = 5860;

  /// <summary>
  /// Seconds between status polls; multiplied by 1000 for the wait.
  /// </summary>
  public int AvailableCheckInterval { get; set; } = 10;
}
