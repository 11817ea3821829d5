/*
 * Request and response contracts for storage test calls: updating file metadata on storage,
 * updating metadata within a given storage, and checking a storage. Each request names the files
 * to act on, a storage Guid, or both. Each response returns a list of per-file output entries, and
 * every list starts empty when the object is built in code.
 */
using System.Runtime.Serialization;

namespace AppServer.Contracts.DTO.FileStorageTest;

public class UpdateMetadataFilesOnStorageRequest
{
    [DataMember(Name = "files")]
    public List<UpdateMetadataFilesOnStorageInputDto> Files { get; set; } = new List<UpdateMetadataFilesOnStorageInputDto>();
}

[DataContract]
public class UpdateMetadataFilesOnStorageResponse
{
    [DataMember(Name = "files")]
    public List<UpdateMetadataFilesOnStorageOutputDto> Files { get; set; } = new List<UpdateMetadataFilesOnStorageOutputDto>();
}

[DataContract]
public class UpdateMetadataResponse
{
    [DataMember(Name = "files")]
    public List<UpdateMetadataOutputDto> Files { get; set; } = new List<UpdateMetadataOutputDto>();
}

/// <summary>
/// Unlike the storage-level metadata request above, this one also carries the Guid of the storage
/// that the listed files belong to.
/// </summary>
public class UpdateMetadataRequest
{
    [DataMember(Name = "storageId")]
    public Guid StorageId { get; set; }

    [DataMember(Name = "files")]
    public List<UpdateMetadataInputDto> Files { get; set; } = new List<UpdateMetadataInputDto>();
}

/// <summary>
/// Carries only the storage Guid; the matching response returns the per-file test results for that
/// storage.
/// </summary>
public class CheckupStorageRequest
{
    [DataMember(Name = "storageId")]
    public Guid StorageId { get; set; }
}
[DataContract]
public class CheckupStorageResponse
{
    [DataMember(Name = "files")]
    public List<FileStorageTestDto> Files { get; set; } = new List<FileStorageTestDto>();
}
