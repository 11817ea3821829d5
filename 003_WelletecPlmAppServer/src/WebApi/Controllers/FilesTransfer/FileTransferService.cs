/*
 * Runs file transfers between servers as background jobs that callers start, poll and cancel by
 * id. StartTransfer validates the arguments and registers a job. It captures the caller's
 * ServiceOperationContext and hands TransferAsync to the job. TransferAsync re-enters that context
 * in its own service scope and zips the source version's files in memory. It posts the zip with
 * the destination fields as a multipart form, and only on success changes the source version's
 * state.
 */
using System.Collections.Concurrent;
using System.IO.Compression;
using System.Net;
using System.Net.Http;
using Microsoft.Extensions.DependencyInjection;
using Welletec.Plm.AppServer.Common;
using Welletec.Plm.AppServer.Contracts;
using Welletec.Plm.AppServer.Service;
using Welletec.Plm.AppServer.WebApi.DTO.ObjectInfo.GetInfoAboutVersionOutputDtos;
using Welletec.Plm.AppServer.WebApi.Extensions;

namespace Welletec.Plm.AppServer.WebApi.Controllers.FilesTransfer
{
   /// <summary>
   /// The file-transfer jobs of this server, by job id. A job packs the files of the source version into a
   /// zip and sends it to the destination server's upload-transfer-file endpoint for the destination version
   /// (which checks it in and gives it the destination state), then gives the source version the source
   /// state. It runs in the session of the client that started it, with the destination session id or else
   /// the login and password as the destination's credentials.
   /// </summary>
   public class FileTransferService : IFileTransferService
   {
      /// <summary>
      /// Keyed by the Guid string that StartTransfer returns; GetJobStatus and Cancel look jobs up
      /// here.
      /// </summary>
      private readonly ConcurrentDictionary<string, TransferFileJob> _jobs = new();
      /// <summary>
      /// The job outlives the request that started it, so it builds its own scope instead of using
      /// the request's services.
      /// </summary>
      private readonly IServiceScopeFactory _scopeFactory;

      public FileTransferService(IServiceScopeFactory scopeFactory)
      {
         _scopeFactory = scopeFactory;
      }

      public string StartTransfer(int sourceVersionId, int destinationVersionId, string destinationAddress, string destinationDatabase,
         string destinationWebLoodsmanSessionId, string destinationLogin, string destinationPassword, string sourceObjectState, string destinationObjectState)
      {
         // Invalid arguments throw ArgumentException with the validation message before any job is
         // registered.
         var arguments = TransferFilesArguments.Create(sourceVersionId, destinationVersionId, destinationAddress, destinationDatabase,
            destinationWebLoodsmanSessionId, destinationLogin, destinationPassword, sourceObjectState, destinationObjectState);
         if (arguments.IsFailure)
            throw new ArgumentException(arguments.Error);
         var jobId = Guid.NewGuid().ToString();
         var job = new TransferFileJob();
         _jobs[jobId] = job;
         // Read on the request's flow; TransferAsync enters it again so its contract calls run in
         // the caller's session. It is null outside a served call.
         var context = ServiceOperationContext.Current;
         // Task.Run moves the work off the request; the token is the one the job passes in, the
         // same one its Cancel can signal.
         job.Run((a, token) => Task.Run(() => TransferAsync(a, context, token), token), arguments.Value);
         return jobId;
      }

      public string GetJobStatus(string jobId)
      {
         // An unknown id throws KeyNotFoundException, while Cancel silently ignores one.
         return _jobs.TryGetValue(jobId, out var job) ? job.GetStatus() : throw new KeyNotFoundException($"Задание {jobId} не найдено");
      }

      public void Cancel(string jobId)
      {
         if (_jobs.TryGetValue(jobId, out var job))
            job.Cancel();
      }

      private async Task<string> TransferAsync(TransferFilesArguments arguments, ServiceOperationContext context, CancellationToken token)
      {
         // Disposing at the end of the method restores whichever context was current before.
         using var operation = context == null ? null : ServiceOperationContext.Enter(context);
         using var scope = _scopeFactory.CreateScope();
         var objectInfo = scope.ServiceProvider.GetRequiredService<IObjectInfoContract>();
         var files = scope.ServiceProvider.GetRequiredService<IFileContract>();

         using var zip = new MemoryStream();
         // leaveOpen true keeps zip usable after the archive is disposed; disposal writes the
         // archive's directory, so this block must close before the stream is sent.
         using (var archive = new ZipArchive(zip, ZipArchiveMode.Create, true))
         {
            var list = objectInfo.GetInfoAboutVersion7AsDataTable(string.Empty, string.Empty, string.Empty, arguments.SourceVersionId, out _)
               .ReadToEnumerable<GetInfoAboutVersionMode7OutputDto>(true);
            foreach (var file in list)
            {
               // Cancellation is checked between files, not while a file is written.
               token.ThrowIfCancellationRequested();
               var content = (byte[])files.GetFileById(arguments.SourceVersionId, file.Name, file.LocalName);
               // The entry name joins LocalName and Name with no separator; for example, LocalName
               // "x" and Name "y.dat" give "xy.dat".
               using var entry = archive.CreateEntry(file.LocalName + file.Name).Open();
               await entry.WriteAsync(content, token);
            }
         }

         // The stream is rewound after the archive writes, so StreamContent sends it from the
         // start.
         zip.Position = 0;
         using var handler = new HttpClientHandler();
         // Credentials are set only when a login is given; the session header below is added
         // independently.
         if (arguments.DestinationLogin != null)
            handler.Credentials = new NetworkCredential(arguments.DestinationLogin, arguments.DestinationPassword);
         using var client = new HttpClient(handler) { BaseAddress = arguments.DestinationAddress };
         using var form = new MultipartFormDataContent
         {
            { new StringContent(arguments.DestinationDatabase), "Database" },
            { new StringContent(arguments.DestinationVersionId.ToString()), "VersionId" },
            { new StringContent(arguments.DestinationObjectState), "ObjectState" },
            { new StreamContent(zip), "FileData", "files.zip" }
         };
         using var request = new HttpRequestMessage(HttpMethod.Post, "api/v3/FilesTransfer/upload-transfer-file") { Content = form };
         if (arguments.DestinationWebLoodsmanSession != null)
            request.Headers.Add(ServiceOperationContext.SESSION_HEADER, arguments.DestinationWebLoodsmanSession);
         using var response = await client.SendAsync(request, token);
         var answer = await response.Content.ReadAsStringAsync(token);
         // A failed upload throws with the status code and body, so the source state is left
         // unchanged.
         if (!response.IsSuccessStatusCode)
            throw new HttpRequestException($"{(int)response.StatusCode}: {answer}");

         // The source state changes only after the destination accepted the upload; its answer
         // becomes the job's result.
         scope.ServiceProvider.GetRequiredService<IEditObjectContract>().UpdateStateOnObjectById(arguments.SourceVersionId, arguments.SourceObjectState);
         return answer;
      }
   }
}
