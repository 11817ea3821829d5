using System.Runtime.Serialization;
using Welletec.Plm.FileArchiveService.Models;

namespace AppServer.Contracts.DTO.FileStorageTest;

/// <summary>
/// The outcome for one content whose recorded metadata was updated; ErrorCode 0 means success.
/// </summary>
[DataContract]
public class UpdateMetadataOutputDto
{
    [DataMember(Name = "type")]
    public ObjectType Type { get; set; }

    [DataMember(Name = "relativePath")]
    public string RelativePath { get; set; }

    [DataMember(Name = "errorCode")]
    public int ErrorCode { get; set; }

    [DataMember(Name = "error")]
    public string Error { get; set; }
}
