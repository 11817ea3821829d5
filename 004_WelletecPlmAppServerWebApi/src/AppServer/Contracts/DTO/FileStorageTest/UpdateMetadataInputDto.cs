using System.Runtime.Serialization;
using Welletec.Plm.FileArchiveService.Models;

namespace AppServer.Contracts.DTO.FileStorageTest;

/// <summary>
/// A content of the file storage (a file or a view, by its path on the storage) whose recorded metadata is to be updated.
/// </summary>
[DataContract]
public class UpdateMetadataInputDto
{
    [DataMember(Name = "type")]
    public ObjectType Type { get; set; }

    [DataMember(Name = "relativePath")]
    public string RelativePath { get; set; }
}
