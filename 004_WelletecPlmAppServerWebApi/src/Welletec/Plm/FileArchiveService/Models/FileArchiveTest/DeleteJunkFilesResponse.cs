/*
 * Response body listing the junk-file results under the JSON name "files"; the list may be null
 * when built with the empty constructor.
 */
using System.Collections.Generic;
using System.Text.Json.Serialization;

namespace Welletec.Plm.FileArchiveService.Models.FileArchiveTest
{
    public class DeleteJunkFilesResponse
    {
        [JsonPropertyName("files")]
        public List<JunkFileOutputDto> Files { get; set; }

        /// <summary>
        /// System.Text.Json uses this parameterless constructor when deserializing, then fills
        /// Files through its setter.
        /// </summary>
        public DeleteJunkFilesResponse()
        {
        }

        public DeleteJunkFilesResponse(List<JunkFileOutputDto> files)
        {
            Files = files;
        }
    }
}
