namespace Welletec.Plm.AppServer.WebApi.Enums;

/// <summary>
/// Кратности связей.
/// </summary>
public enum TypesLinkRules
{
    /// <summary>
    /// Много ко многим.
    /// </summary>
    ManyToMany,

    /// <summary>
    /// Один к одному.
    /// </summary>
    OneToOne,

    /// <summary>
    /// Один ко многим.
    /// </summary>
    OneToMany,

    /// <summary>
    /// Много к одному.
    /// </summary>
    ManyToOne
}
