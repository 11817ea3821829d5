/*
 * Holds the token pair and its lifetime as the OSA server returns them, mapped from snake_case
 * JSON property names.
 */
using System.Text.Json.Serialization;

namespace Welletec.Plm.AppServer.Service.Authentication;

public class LongTermTokenInfo {

  [JsonPropertyName("access_token")]
  public string AccessToken { get; set; }
    
  [JsonPropertyName("refresh_token")]
  public string RefreshToken { get; set; }

  [JsonPropertyName("expires_in")]
  public int ExpiresIn { get; set; }

}
