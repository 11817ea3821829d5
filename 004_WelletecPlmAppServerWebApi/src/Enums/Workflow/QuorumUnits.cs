namespace Welletec.Plm.AppServer.WebApi.Enums.Workflow;

/// <summary>
/// Единицы измерения условия успешного завершения этапа.
/// </summary>
public enum QuorumUnits
{
    /// <summary>Проценты.</summary>
    Percentage = 1,

    /// <summary>Количество.</summary>
    Quantity
}
