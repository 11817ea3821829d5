namespace Welletec.Plm.AppServer.WebApi.DTO.BoReference;

/// <summary>
/// Dto для запроса привязки типового БО к версии объекта.
/// </summary>
public class ReferenceBOVersionInputDto
{
    /// <summary>
    /// Идентификатор версии объекта.
    /// </summary>
    public int VersionId { get; set; }

    /// <summary>
    /// Идентификатор правила привязки.
    /// </summary>
    public int BoTypeBindingRuleId { get; set; }

    /// <summary>
    /// Расположение объекта.
    /// </summary>
    public string ObjectLocation { get; set; }
}
