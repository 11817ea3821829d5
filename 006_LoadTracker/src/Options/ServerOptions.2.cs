/*
 * Holds the service port setting, which Program registers from the COD service client.
 */
namespace LoadTracker.Options;

public record ServerOptions
{
    public int ServicePort { get; set; } = 8076;
}
