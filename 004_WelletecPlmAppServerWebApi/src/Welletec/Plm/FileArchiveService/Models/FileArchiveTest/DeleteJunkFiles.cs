/*
 * JSON contracts for deleting junk files. Each input names an object type and a relative path.
 * Each output echoes both and adds an error code and message. The response wraps the output list.
 */
using System.Text.Json.Serialization;

namespace Welletec.Plm.FileArchiveService.Models.FileArchiveTest;

public class DeleteJunkFilesResponse
{
    [JsonPropertyName("files")]
    public List<JunkFileOutputDto> Files { get; set; }

    /// <summary>
    /// Leaves Files null; only the list constructor sets it.
    /// </summary>
    public DeleteJunkFilesResponse()
    {

    }

    /// <summary>
    /// Stores the caller's list itself rather than a copy.
    /// </summary>
    public DeleteJunkFilesResponse(List<JunkFileOutputDto> files)
    {
        Files = files;
    }
}

public class JunkFileInputDto
{
    [JsonPropertyName("type")]
    public ObjectType Type { get; init; }

    [JsonPropertyName("relativePath")]
    public string RelativePath { get; set; }
}

public class JunkFileOutputDto
{
    [JsonPropertyName("type")]
    public ObjectType Type { get; init; }

    [JsonPropertyName("relativePath")]
    public string RelativePath { get; init; }

    [JsonPropertyName("errorCode")]
    public int ErrorCode { get; set; }

    [JsonPropertyName("error")]
    public string Error { get; set; } = "";

    public JunkFileOutputDto()
    {

    }

    /// <summary>
    /// Copies Type and RelativePath from the input, which leaves ErrorCode at 0 and Error empty
    /// until the caller sets them.
    /// </summary>
    public JunkFileOutputDto(JunkFileInputDto file)
    {
        Type = file.Type;
        RelativePath = file.RelativePath;
    }
}
