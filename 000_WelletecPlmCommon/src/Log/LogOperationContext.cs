namespace Welletec.Plm.Common.Log;

/// <summary>
/// Who is served and what operation runs, for every log entry written while it is current.
/// Current flows with the call's asynchronous work; disposing brings the previous one back.
/// </summary>
public sealed class LogOperationContext : IDisposable
{
   private static readonly AsyncLocal<LogOperationContext> _current = new();
   private readonly LogOperationContext _previous;

   private static int _lastOperationId;

   private LogOperationContext(string logSessionId, string userName, string operation, string contract)
   {
      LogSessionId = logSessionId;
      OperationId = Interlocked.Increment(ref _lastOperationId);
      UserName = userName;
      Operation = operation;
      Contract = contract;
      _previous = _current.Value;
   }

   public static LogOperationContext Current => _current.Value;

   public string LogSessionId { get; }

   /// <summary> A number for each operation since the start, to tell the entries of calls apart. </summary>
   public int OperationId { get; }

   public string UserName { get; }

   public string Operation { get; }

   public string Contract { get; }

   /// <summary> The names the audit packets read. </summary>
   public string OperationName => Operation;

   public string OperationContract => Contract;

   public static LogOperationContext CreateNew(string logSessionId, string userName, string operation, string contract)
   {
      var context = new LogOperationContext(logSessionId, userName, operation, contract);
      _current.Value = context;
      return context;
   }

   public void Dispose() => _current.Value = _previous;
}
