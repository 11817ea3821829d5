namespace Welletec.Plm.Common.Log;

/// <summary>
/// The session and operation a request runs in, flowing with the async call. Log and audit records read
/// it through Current; CreateNew opens it for one operation and restores the previous one on dispose.
/// </summary>
public sealed class LogOperationContext
{
   private static readonly AsyncLocal<LogOperationContext> _current = new();
   private static int _lastOperationId;

   private LogOperationContext(string logSessionId, string userName, string operationName, string operationContract)
   {
      LogSessionId = logSessionId;
      UserName = userName;
      OperationName = operationName;
      OperationContract = operationContract;
      OperationId = Interlocked.Increment(ref _lastOperationId);
   }

   public static LogOperationContext Current => _current.Value;

   public string LogSessionId { get; }

   public string UserName { get; }

   public string OperationName { get; }

   public string OperationContract { get; }

   public int OperationId { get; }

   public static IDisposable CreateNew(string logSessionId, string userName, string operationName, string operationContract)
   {
      var previous = _current.Value;
      _current.Value = new LogOperationContext(logSessionId, userName, operationName, operationContract);
      return new Restore(previous);
   }

   private sealed class Restore(LogOperationContext previous) : IDisposable
   {
      public void Dispose() => _current.Value = previous;
   }
}
