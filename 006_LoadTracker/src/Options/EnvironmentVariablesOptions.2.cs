/*
 * Carries the COD service URL bound from configuration, defaulting to localhost port 8079.
 */
namespace LoadTracker.Options;

public record EnvironmentVariablesOptions
{

    public string COD_SERVICE_URL { get; set; } = "http://localhost:8079";
}
