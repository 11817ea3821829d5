/*
 * Copy description for a source item: its id, product and state strings, and the list of file path
 * pairs to copy. FileCopyInfo pairs an original path with a new path.
 */
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace Welletec.Plm.AppServer.Contracts.Models
{
    [DataContract]
    public class CopyInfo
    {
        [DataMember]
        public int SourceId { get; set; }

        [DataMember]
        public string Product { get; set; }

        [DataMember]
        public string State { get; set; }

        [DataMember]
        public List<FileCopyInfo> FileCopyList { get; set; }
    }

    [DataContract]
    public class FileCopyInfo
    {
        [DataMember]
        public FilePath OriginalFilePath { get; set; }

        [DataMember]
        public FilePath NewFilePath { get; set; }

        /// <summary>
        /// Allows positional unpacking, as in var (source, destination) = copyInfo, giving the
        /// original path first and the new path second.
        /// </summary>
        public void Deconstruct(out FilePath source, out FilePath destination)
        {
            source = OriginalFilePath;
            destination = NewFilePath;
        }
    }
}
