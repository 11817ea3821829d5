/*
 * Request and response contracts for a cleanup-links call on one storage. The request names that
 * storage and lists the input entries. The response lists one output entry per file, and each list
 * starts empty when the object is built in code.
 */
using Welletec.Plm.AppServer.Contracts.Models;

using System.Runtime.Serialization;

namespace AppServer.Contracts.DTO.FileStorageTest;

public class CleanupLinksRequest
{
    [DataMember(Name = "storageId")]
    public Guid StorageId { get; set; }
    [DataMember(Name = "files")]
    public List<CleanupLinksInputDto> Files { get; set; } = new List<CleanupLinksInputDto>();
}

[DataContract]
public class CleanupLinksResponse
{
    [DataMember(Name = "files")]
    public List<CleanupLinksOutputDto> Files { get; set; } = new List<CleanupLinksOutputDto>();
}
