using System.Runtime.Serialization;

namespace AppServer.Contracts.DTO.FileStorageTest;

/// <summary>
/// The outcome for one file of a link cleanup; ErrorCode 0 means success.
/// </summary>
[DataContract]
public class CleanupLinksOutputDto
{
    [DataMember(Name = "id")]
    public int Id { get; set; }

    [DataMember(Name = "description")]
    public string Description { get; set; }

    [DataMember(Name = "errorCode")]
    public int ErrorCode { get; set; }

    [DataMember(Name = "error")]
    public string Error { get; set; }
}
