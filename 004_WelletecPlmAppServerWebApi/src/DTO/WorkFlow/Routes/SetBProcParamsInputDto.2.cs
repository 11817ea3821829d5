namespace Welletec.Plm.AppServer.WebApi.DTO.WorkFlow.Routes;

/// <summary>
/// Входная модель данных для задания параметров бизнес-процесса.
/// </summary>
/// <remarks>Вызов метода соответствует вызову методов 'BPSetProcTask', 'BPSetProcessXmlScheme' из api.</remarks>
public sealed class SetBProcParamsInputDto
{
    /// <summary>
    /// Задача бизнес-процесса. Не может быть null.
    /// </summary>
    public string? TaskText { get; set; }
    
    /// <summary>
    /// Строковое представление XML-схемы бизнес-процесса. Если null, бизнес-процесс не редактируется.
    /// </summary>
    /// <remarks>По XSD-схеме 'XmlRouteScheme.xsd'.</remarks>
    public string? XmlRouteScheme { get; set; }
}
