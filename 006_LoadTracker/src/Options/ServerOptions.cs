namespace LoadTracker.Options;

public record ServerOptions
{
  /// <summary>
  /// Filled from the COD service in Program; 8076 stays when nothing overwrites it.
  /// </summary>
  public int ServicePort { get; set; } = 8076;
}
