using System;
using System.Collections.Generic;
using System.Linq;
using AppServer.Import;
using Microsoft.AspNetCore.Http;
using Welletec.Plm.AppServer.Common;
using Welletec.Plm.AppServer.Contracts;
using Welletec.Plm.AppServer.Core;
using Welletec.Plm.AppServer.Service;

namespace Welletec.Plm.AppServer.Import
{
   /// <summary>
   /// The import of a package into the database the client is connected to. The client follows its imports by the
   /// number BeginImport gives (its place among the session's imports, from 1); one import at a time per session.
   /// </summary>
   internal class DataImportSystem : ServiceComponentBase, IDataImportContract
   {
      private readonly ImportService _importService;

      public DataImportSystem(DbSessionProvider dbSessionProvider, IHttpContextAccessor httpContextAccessor, ImportService importService)
         : base(dbSessionProvider, httpContextAccessor)
      {
         _importService = importService;
      }

      /// <summary>
      /// The import sessions the client session started, in order.
      /// </summary>
      private sealed class Imports
      {
         public readonly List<Guid> Sessions = new List<Guid>();
      }

      public object BeginImport(string stDBName, string stFileName, string stData)
      {
         var session = ClientSession;
         if (session?.Database == null)
            Error.ThrowDbIsNotConnected();
         if (!string.Equals(session.Database.DatabaseName, stDBName, StringComparison.OrdinalIgnoreCase))
            Error.ThrowCannotChangeDb(stDBName, session.Database.DatabaseName);

         var sessions = session.GetOrAddState<Imports>().Sessions;
         lock (sessions)
         {
            if (sessions.Any(_importService.IsRunningImport))
               Error.ThrowImportAlreadyStarted();
            sessions.Add(_importService.StartImport(new ServiceOperationContext(session), stFileName, stData).SessionId);
            return sessions.Count.ToString();
         }
      }

      public void CancelImport(int inIdThread)
      {
         if (!_importService.TryCancelImport(FindImport(inIdThread)))
            Error.ThrowImportNotStarted();
      }

      /// <summary>
      /// The status is 0 while the import runs (or is paused), 1 once it is complete, 2 when it ended with an error.
      /// </summary>
      public void GetInfoAboutImport(int inIdThread, out object inStatus, out object stLog, out object inCurrentPozition, out object inAmountOperation)
      {
         var import = _importService.GetImport(FindImport(inIdThread));
         inStatus = import.State switch
         {
            ImportState.Complete => 1,
            ImportState.Error => 2,
            _ => 0
         };
         stLog = import.Log;
         inCurrentPozition = import.CurrentPosition;
         inAmountOperation = import.TotalOperations;
      }

      public void PauseImport(int inIdThread)
      {
         if (!_importService.TryPauseImport(FindImport(inIdThread)))
            Error.ThrowImportNotStarted();
      }

      public void ResumeImport(int inIdThread)
      {
         if (!_importService.TryResumeImport(FindImport(inIdThread)))
            Error.ThrowImportNotStarted();
      }

      private Guid FindImport(int number)
      {
         var sessions = ClientSession?.GetOrAddState<Imports>().Sessions ?? [];
         lock (sessions)
         {
            if (number < 1 || number > sessions.Count)
               Error.ThrowImportIncorrectId();
            return sessions[number - 1];
         }
      }
   }
}
