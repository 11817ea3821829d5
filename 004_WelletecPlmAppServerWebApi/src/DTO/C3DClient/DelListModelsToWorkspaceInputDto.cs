/*
 * Request body with the model list, read from JSON key models, for deleting from a workspace.
 */
using System.Collections.Generic;
using System.Text.Json.Serialization;

namespace Welletec.Plm.AppServer.WebApi.DTO.C3DClient
{
    public class DelListModelsToWorkspaceInputDto
    {
        [JsonPropertyName("models")]
        public List<string> Models { get; set; }
    }
}
