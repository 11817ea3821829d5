/*
 * Download request that locates a file by document id and a path within that document.
 */
using Welletec.Plm.AppServer.Contracts.Models;
using System.Runtime.Serialization;

namespace AppServer.Contracts.DTO.Files
{
    [DataContract]
    public class SimpleDownloadFileRequest
    {
        [DataMember(Name = "documentId")]
        public int DocumentId { get; set; }

        [DataMember(Name = "path")]
        public FilePath Path { get; set; }
    }
}
