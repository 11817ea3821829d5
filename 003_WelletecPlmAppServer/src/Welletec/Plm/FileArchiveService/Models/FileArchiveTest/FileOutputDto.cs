/*
 * JSON output model for a file entry, with each property mapped to a camel-case JSON name.
 */
using System;
using System.Text.Json.Serialization;

namespace Welletec.Plm.FileArchiveService.Models.FileArchiveTest;

public class FileOutputDto
{
    [JsonPropertyName("contentId")]
    public Guid? ContentId { get; init; }

    [JsonPropertyName("type")]
    public ObjectType Type { get; init; }

    /// <summary>
    /// Serialized as "checksum", not under the property name; it stays settable, unlike the
    /// init-only fields.
    /// </summary>
    [JsonPropertyName("checksum")]
    public long? ActualChecksum { get; set; }

    [JsonPropertyName("checksumAlgorithm")]
    public string? ChecksumAlgorithm { get; init; }

    [JsonPropertyName("size")]
    public long? ActualSize { get; set; }

    [JsonPropertyName("relativePath")]
    public string? RelativePath { get; set; }

    /// <summary>
    /// Serialized as "error"; it is null unless a check sets it.
    /// </summary>
    [JsonPropertyName("error")]
    public string? CheckError { get; set; }

    [JsonPropertyName("metadata")]
    public string? Metadata { get; set; }
}
