/*
 * Init-only record of a shared object's participant and nullable original flag.
 */
namespace Welletec.Plm.AppServer.Audit.Model.SharedObjects;

internal sealed class SharedObjectProperties
{
	public required string Participant { get; init; }

	public required bool? IsOriginal { get; init; }
}
