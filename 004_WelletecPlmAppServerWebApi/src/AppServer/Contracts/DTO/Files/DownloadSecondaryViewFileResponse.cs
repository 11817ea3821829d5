/*
 * Response to a secondary-view download: an optional download id alongside the secondary-view file
 * model.
 */
using Welletec.Plm.AppServer.Contracts.Models;
using System.Runtime.Serialization;

namespace AppServer.Contracts.DTO.Files;

[DataContract]
public class DownloadSecondaryViewFileResponse
{
    /// <summary>
    /// Nullable, so a response can carry the file model without a download id.
    /// </summary>
    [DataMember(Name = "downloadId")]
    public Guid? DownloadId { get; set; }

    [DataMember(Name = "file")]
    public PdmSecondaryViewFile File { get; set; }
}
