namespace Welletec.Plm.AppServer.WebApi.Enums;

/// <summary>
/// Состояния комментариев.
/// </summary>
public enum CommentStates
{
    /// <summary>Не определён.</summary>
    NotSpecified,

    /// <summary>Требует решения.</summary>
    RequiresSolution,

    /// <summary>Исправить.</summary>
    Fixed,

    /// <summary>Отклонён.</summary>
    Rejected
}
