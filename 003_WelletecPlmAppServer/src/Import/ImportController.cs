using System;
using System.Text;
using System.Threading;

namespace Welletec.Plm.AppServer.Import
{
   /// <summary>
   /// The state of one import: its messages, its progress, and the pause, resume and cancel asked of it. The import
   /// checks it between its operations (HandleLifecycle): a pause holds it there, a cancel or an error message ends it.
   /// </summary>
   internal sealed class ImportController : IImportController
   {
      private readonly object _lock = new object();
      private readonly StringBuilder _log = new StringBuilder();
      private bool _hasErrors;
      private bool _cancelled;
      private int _currentPosition;

      public ImportState State { get; private set; } = ImportState.Running;

      public int TotalOperations { get; private set; }

      public int CurrentPosition => _currentPosition;

      /// <summary>
      /// The messages, one a line: "[code] text".
      /// </summary>
      public string Log
      {
         get
         {
            lock (_lock)
               return _log.ToString();
         }
      }

      public void AddMessage(int code, string message)
      {
         lock (_lock)
         {
            _log.AppendLine($"[{code}] {message}");
            _hasErrors = true;
         }
      }

      public void SetTotalOperations(int count) => TotalOperations = count;

      public void IncrementOperationCounter() => Interlocked.Increment(ref _currentPosition);

      /// <summary>
      /// Waits while the import is paused; throws OperationCanceledException once it is cancelled or has an error.
      /// </summary>
      public void HandleLifecycle()
      {
         lock (_lock)
         {
            while (State == ImportState.Paused && !_cancelled)
               Monitor.Wait(_lock);
            if (_cancelled || _hasErrors)
               throw new OperationCanceledException();
         }
      }

      /// <summary>
      /// The import is paused (or already was); false when it has ended.
      /// </summary>
      public bool Pause() => Change(ImportState.Paused, false);

      public bool Resume() => Change(ImportState.Running, false);

      public bool Cancel() => Change(State, true);

      /// <summary>
      /// The import has ended: complete or with an error.
      /// </summary>
      public void Finish(ImportState state)
      {
         lock (_lock)
            State = state;
      }

      private bool Change(ImportState state, bool cancel)
      {
         lock (_lock)
         {
            if (State is ImportState.Complete or ImportState.Error)
               return false;
            State = state;
            _cancelled |= cancel;
            Monitor.PulseAll(_lock);
            return true;
         }
      }
   }
}
