using System.Runtime.Serialization;

namespace AppServer.Contracts.DTO.FileStorageTest;

/// <summary>
/// A file whose metadata file on the storage is rewritten; sent to the contract as the row [Id, Description, ContentType].
/// </summary>
[DataContract]
public class UpdateMetadataFilesOnStorageInputDto
{
    [DataMember(Name = "id")]
    public int Id { get; set; }

    [DataMember(Name = "description")]
    public string Description { get; set; }

    [DataMember(Name = "contentType")]
    public int ContentType { get; set; }
}
