using System;
using System.Collections.Generic;
using System.IO;
using System.IO.Compression;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using Welletec.Plm.AppServer.Common;
using Welletec.Plm.AppServer.Contracts;
using Welletec.Plm.AppServer.Contracts.Models;
using Welletec.Plm.Common.Exceptions;

namespace Welletec.Plm.AppServer.Service.Files
{
   /// <summary>
   /// Unpacks the entries of a ZIP archive whose full names (directory and name, compared without case) are among the
   /// given full names as new content of the version's files, in the work project the session is connected to (the
   /// version must be in it, <see cref="IFileContract.AddFileWeb"/>); answers the given full names of those unpacked.
   /// </summary>
   internal class ZipFileUploadService : IZipFileUploadService
   {
      private readonly IFileContract _files;

      public ZipFileUploadService(IFileContract files)
      {
         _files = files;
      }

      public async Task<IEnumerable<string>> UploadFilesInZipStream(Stream zipFileStream, IEnumerable<string> loodsmanFilesFullNames, int versionId,
         CancellationToken cancellationToken)
      {
         var names = new Dictionary<string, (FilePath Path, string FullName)>(StringComparer.OrdinalIgnoreCase);
         foreach (var fullName in loodsmanFilesFullNames)
            names[Normalize(fullName)] = (Parse(fullName), fullName);
         var unpacked = new List<string>();
         using var zip = new ZipArchive(zipFileStream, ZipArchiveMode.Read);
         foreach (var entry in zip.Entries.Where(e => e.Name.Length > 0))
         {
            cancellationToken.ThrowIfCancellationRequested();
            if (!names.TryGetValue(Normalize(entry.FullName), out var file))
               continue;
            using var content = new MemoryStream();
            await using (var source = entry.Open())
               await source.CopyToAsync(content, cancellationToken);
            content.Position = 0;
            var time = entry.LastWriteTime;
            _files.AddFileWeb(versionId, file.Path, new FileProperties { CreatedAt = time.LocalDateTime, ModifiedAt = time.LocalDateTime, ModifiedUtc = time.UtcDateTime }, content);
            unpacked.Add(file.FullName);
         }
         return unpacked;
      }

      private static string Normalize(string fullName) => fullName.Replace('/', '\\').TrimStart('\\');

      private static FilePath Parse(string fullName)
      {
         try
         {
            var name = Normalize(fullName);
            var slash = name.LastIndexOf('\\');
            return new FilePath(slash < 0 ? "" : name[..slash], name[(slash + 1)..]);
         }
         catch (ArgumentException e)
         {
            throw new LoodsmanArgumentException(e.Message);
         }
      }
   }
}
