/*
 * Lists every file in a server certificate directory and records each file's full path and
 * extension.
 */
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace Welletec.Plm.AppServer.Configuration.Https;
public sealed class FilePersister
{
    public IReadOnlyList<ServerCertificateContent> ReadServerCertificatesDirectory(string serverCertificatesDirectoryPath)
    {
        // A missing directory throws instead of returning an empty list.
        if (!Directory.Exists(serverCertificatesDirectoryPath))
        {
            throw new DirectoryNotFoundException($"Папка по пути {serverCertificatesDirectoryPath} не существует");
        }

        // GetFiles has no pattern, so every top-level file is listed whatever its extension, and
        // subdirectories are skipped. ToList builds the list immediately.
        return new DirectoryInfo(serverCertificatesDirectoryPath)
            .GetFiles()
            .Select(x => new ServerCertificateContent
            {
                Extension = x.Extension,
                FullPath = x.FullName,
            })
            .ToList();
    }
}

/// <summary>
/// Holds only a file path and an extension, not the certificate bytes.
/// </summary>
public sealed class ServerCertificateContent
{
    public string FullPath { get; set; }

    public string Extension { get; set; }
}
