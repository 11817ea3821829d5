namespace Welletec.Plm.AppServer.WebApi.DTO.ConfMetaData;

/// <summary>
/// Объект запроса Config_NewLink
/// </summary>
public class Config_NewLinkInputDto
{
    /// <summary>
    /// Имя типа связи 
    /// </summary>
    public string Name { get; set; }

    /// <summary>
    /// Type is a raw int here, while Config_GetLinksOutputDto reads it back as LinkTypeKinds.
    /// </summary>
    public int Type { get; set; }

    /// <summary>
    /// Встречное имя типа связи 
    /// </summary>
    public string InverseName { get; set; }

    /// <summary>
    /// Иконка связи
    /// </summary>
    public byte[] Icon { get; set; }

    public int? Order { get; set; }
}
