namespace Welletec.Plm.AppServer.WebApi.DTO.WorkFlow.Workflow;

/// <summary>
/// Объект входящий параметров для процесса создания нового бизнесс-процесса.
/// </summary>
public class CreateNewProcessByInputDto
{
    /// <summary>
    /// Имя целевой базы данных.
    /// </summary>
    public string DbName { get; set; }

    /// <summary>
    /// Идентификатор объекта, для которого создается бизнес-процесс.
    /// </summary>
    public int ObjectId { get; set; }

    /// <summary>
    /// Название бизнес-процесса.
    /// </summary>
    public string RouteName { get; set; }

    /// <summary>
    /// Идентификатор целевого бизнес-процесса.
    /// </summary>
    public int BaseRouteId { get; set; }
}
