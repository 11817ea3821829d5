using System;
using System.Collections.Concurrent;
using System.Threading;
using System.Threading.Tasks;
using Welletec.Plm.AppServer.Common;
using Welletec.Plm.AppServer.Contracts.Models;

namespace Welletec.Plm.AppServer.Service.Files
{
   /// <summary>
   /// Downloads prepared for clients: CreateSession keeps the file (its record) under a new id until CloseSession; an id
   /// that CreateSession did not give, or one already closed, is refused (error 320).
   /// </summary>
   public class DownloadsService : IDownloadsService
   {
      private readonly ConcurrentDictionary<Guid, IPdmFile> _downloads = new();

      public Guid CreateSession(IPdmFile entry)
      {
         var sessionId = Guid.NewGuid();
         _downloads[sessionId] = entry;
         return sessionId;
      }

      public void Activate(Guid sessionId) => GetProperties(sessionId);

      public void Suspend(Guid sessionId) => GetProperties(sessionId);

      public IPdmFile GetProperties(Guid sessionId) =>
         _downloads.TryGetValue(sessionId, out var entry) ? entry : Error.ThrowUploadNotFound(sessionId.ToString());

      public Task CloseSession(Guid sessionId, CancellationToken cancellation)
      {
         cancellation.ThrowIfCancellationRequested();
         if (!_downloads.TryRemove(sessionId, out _))
            Error.ThrowUploadNotFound(sessionId.ToString());
         return Task.CompletedTask;
      }
   }
}
