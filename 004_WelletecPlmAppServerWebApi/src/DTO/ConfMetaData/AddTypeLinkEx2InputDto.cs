using Welletec.Plm.AppServer.WebApi.Enums;

namespace Welletec.Plm.AppServer.WebApi.DTO.ConfMetaData;

/// <summary>
/// Has the same fields as AddTypeLinkExInputDto plus IsStructural and IsOrdered. Both flags are
/// false when omitted, which gives a link that is neither structural nor ordered.
/// </summary>
public class AddTypeLinkEx2InputDto
{
    public string ParentTypeName { get; set; }

    public string ChildTypeName { get; set; }

    public string LinkTypeName { get; set; }

    public bool IsQuantity { get; set; }

    public TypesLinkRules MultiplicityRule { get; set; }

    public bool IsTransferRights { get; set; }

    public TypesLinkActionsOnCreateVersion ActionOnCreateVersion { get; set; }

    public TypesLinkActionsOnCreateCopy ActionOnCreateCopy { get; set; }

    /// <summary>
    /// Is Structural Link (<c>Is Hierarchic Association</c>)?
    /// </summary>
    public bool IsStructural { get; set; }

    /// <summary>
    /// Is Strictly Ordered Link of unlimited length (the same Parent-Child pair can be linked multiple times)?
    /// Setting to <c>true</c> will enable Link Ordering for all Parent Object instances.
    /// </summary>
    public bool IsOrdered { get; set; }
}
