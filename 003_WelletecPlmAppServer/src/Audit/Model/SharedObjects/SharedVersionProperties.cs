/*
 * Init-only record of a shared version's Guid identifier and stub flag.
 */
using System;

namespace Welletec.Plm.AppServer.Audit.Model.SharedObjects;

internal sealed class SharedVersionProperties
{
	public required Guid Identifier { get; init; }
	
	public required bool IsStub { get; init; }
}
