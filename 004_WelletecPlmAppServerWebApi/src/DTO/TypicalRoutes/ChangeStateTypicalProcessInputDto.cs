using Welletec.Plm.AppServer.WebApi.Enums.Workflow;

namespace Welletec.Plm.AppServer.WebApi.DTO.TypicalRoutes;

/// <summary>
/// Данные для изменения состояния использования типового процесса
/// </summary>
public sealed class ChangeStateTypicalProcessInputDto
{
    /// <summary>
    /// Новое состояние типового процесса
    /// </summary>
    public TypicalRouteUseStates NewState { get; set; }
}
