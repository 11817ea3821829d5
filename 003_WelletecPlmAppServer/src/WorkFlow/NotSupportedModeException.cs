/*
 * Exception for an unsupported mode value; CallerMemberName fills in the calling method's name, so
 * callers pass only the mode.
 */
using System;
using System.Runtime.CompilerServices;

namespace Welletec.Plm.AppServer.WorkFlow;

internal class NotSupportedModeException : Exception
{
	public NotSupportedModeException(int mode, [CallerMemberName]string? method = null): base($"Метод {method} не поддерживает режим {mode}")
	{
	}
}
