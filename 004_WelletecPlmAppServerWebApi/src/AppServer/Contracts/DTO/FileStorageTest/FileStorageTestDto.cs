using System.Runtime.Serialization;
using Welletec.Plm.FileArchiveService.Models;

namespace AppServer.Contracts.DTO.FileStorageTest;

/// <summary>
/// A content of the file storage that its checkup found faulty: a file or a view, its id (its path on the storage, as
/// delete-junk-files and update-files-metadata take it) and description, the fault (ErrorCode, Error).
/// </summary>
[DataContract]
public class FileStorageTestDto
{
    [DataMember(Name = "id")]
    public int Id { get; set; }

    [DataMember(Name = "type")]
    public ObjectType Type { get; set; }

    [DataMember(Name = "relativePath")]
    public string RelativePath { get; set; }

    [DataMember(Name = "description")]
    public string Description { get; set; }

    [DataMember(Name = "errorCode")]
    public int ErrorCode { get; set; }

    [DataMember(Name = "error")]
    public string Error { get; set; }
}
