using System.Runtime.Serialization;

namespace AppServer.Contracts.DTO.FileStorageTest;

/// <summary>
/// An item of the file storage contract's list; no caller reads a member of it yet.
/// </summary>
[DataContract]
public class UpdateMetadataOutputDto
{
}
