using System.Runtime.Serialization;

namespace AppServer.Contracts.DTO.FileStorageTest;

/// <summary>
/// The outcome for one file whose metadata file on the storage was rewritten; ErrorCode 0 means success.
/// </summary>
[DataContract]
public class UpdateMetadataFilesOnStorageOutputDto
{
    [DataMember(Name = "id")]
    public int Id { get; set; }

    [DataMember(Name = "contentType")]
    public int ContentType { get; set; }

    [DataMember(Name = "description")]
    public string Description { get; set; }

    [DataMember(Name = "errorCode")]
    public int ErrorCode { get; set; }

    [DataMember(Name = "error")]
    public string Error { get; set; }
}
