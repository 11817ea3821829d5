/*
 * Request body for adding models to a workspace, bound by the JSON names set in JsonPropertyName;
 * an absent withCleaning stays false.
 */
using System.Collections.Generic;
using System.Text.Json.Serialization;

namespace Welletec.Plm.AppServer.WebApi.DTO.C3DClient
{
    public class AddListModelsToWorkspaceInputDto
    {
        [JsonPropertyName("withCleaning")]
        public bool WithCleaning { get; set; }

        [JsonPropertyName("models")]
        public List<string> Models { get; set; }

        [JsonPropertyName("models_ext")]
        public List<ModelsExt> ModelsExt { get; set; }
    }
}
