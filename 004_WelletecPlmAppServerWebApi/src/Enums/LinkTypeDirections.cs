namespace Welletec.Plm.AppServer.WebApi.Enums;

/// <summary>
/// Направления создания связанных объектов.
/// </summary>
public enum LinkTypeDirections
{
    /// <summary>
    /// Только в обратном связи.
    /// </summary>
    OnlyInOppositeDirection = -1,

    /// <summary>
    /// В прямом и обратном направлении.
    /// </summary>
    InForwardAndOppositeDirection,

    /// <summary>
    /// Только в прямом направлении.
    /// </summary>
    OnlyInForwardDirection
}
