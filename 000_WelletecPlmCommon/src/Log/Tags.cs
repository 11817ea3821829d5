namespace Welletec.Plm.Common.Log;

/// <summary> Log message kinds; a logger writes the kinds that are switched on. </summary>
[Flags]
public enum Tags
{
   None = 0,
   Startup = 1,
   Error = 2,
   Debug = 4,
   TraceScope = 8,
   TraceException = 16,
   TraceDbCall = 32,
   TraceOsaInfo = 64,
   TraceOsaResult = 128,
   TraceOsaException = 256,
}
