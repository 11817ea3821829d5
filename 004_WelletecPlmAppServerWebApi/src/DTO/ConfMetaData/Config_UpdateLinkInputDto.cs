namespace Welletec.Plm.AppServer.WebApi.DTO.ConfMetaData;

public class Config_UpdateLinkInputDto
{
    public string Name { get; set; }

    public string NewName { get; set; }

    public string InverseName { get; set; }

    /// <summary>
    /// Order is nullable here, unlike the int Order returned by Config_GetLinksOutputDto.
    /// </summary>
    public int? Order { get; set; }
 
    public byte[] Icon { get; set; }

    /// <summary>
    /// Флаг для обновления иконки у ассоциации (если отсутствует (false), то <see cref="Icon"/> будет проигнорирован) (чтобы вызывали stored procedure CONF_UPDATELINK c копированием Icon, @UPDICON == TRUE)
    /// </summary>
    public bool UpdateIcon { get; set; }
}
