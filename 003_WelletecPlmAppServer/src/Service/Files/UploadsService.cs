using System;
using System.Collections.Concurrent;
using System.IO;
using System.Threading.Tasks;
using AppServer.Contracts.DTO.Files;
using Welletec.Plm.AppServer.Common;

namespace Welletec.Plm.AppServer.Service.Files
{
   /// <summary>
   /// Files a client sends in two steps: CreateUpload announces one (size, checksum, data) and
   /// returns its id, SaveAsync then receives its content into the server's uploads directory.
   /// </summary>
   public class UploadsService
   {
      private readonly ConcurrentDictionary<UploadId, UploadFileRequest> _uploads = new();
      private readonly string _directory = Path.Combine(Path.GetTempPath(), "uploads");

      public UploadId CreateUpload(UploadFileRequest request)
      {
         var uploadId = new UploadId(Guid.NewGuid());
         _uploads[uploadId] = request;
         return uploadId;
      }

      /// <summary>
      /// Writes the content to the upload's file; an id that CreateUpload did not give is refused (error 320).
      /// </summary>
      public async Task SaveAsync(UploadId uploadId, Stream content)
      {
         if (!_uploads.ContainsKey(uploadId))
            Error.ThrowUploadNotFound(uploadId.ToString());
         Directory.CreateDirectory(_directory);
         await using var file = File.Create(Path.Combine(_directory, uploadId.ToString()));
         await content.CopyToAsync(file);
      }
   }
}
