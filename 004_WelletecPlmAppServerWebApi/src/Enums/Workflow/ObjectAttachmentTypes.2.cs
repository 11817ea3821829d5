namespace Welletec.Plm.AppServer.WebApi.Enums.Workflow;

/// <summary>
/// Способ применения вложения объекта.
/// </summary>
/// <remarks>
/// Старое название - ObjectUse.
/// </remarks>
public enum ObjectAttachmentTypes
{
    /// <summary>Вложение бизнес-процесса.</summary>
    Main,

    /// <summary>Вложение маршрута.</summary>
    Route,

    /// <summary>Вложение этапного задания.</summary>
    Stage
}
