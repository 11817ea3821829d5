/*
 * Plain data carrier describing one file system entry: its name, kind, modification time, size and
 * ready-made display strings; Size is nullable.
 */
using System;

namespace Welletec.Plm.AppServer.Common
{
    public class FileSystemObject
    {
        public string Name { get; set; }

        public FileSystemObjectType Type { get; set; }

        public DateTime LastModifiedTime { get; set; }

        public string LastModifiedTimeReadable { get; set; }

        public string SizeReadable { get; set; }

        public long? Size { get; set; }
    }
}
