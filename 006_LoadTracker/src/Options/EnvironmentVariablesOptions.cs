namespace LoadTracker.Options;

public record EnvironmentVariablesOptions
{
  /// <summary>
  /// Bound from the root configuration, so an environment variable of this name overrides the
  /// default.
  /// </summary>
  public string? COD_SERVICE_URL { get; set; } = "http://localhost:8079";
}
