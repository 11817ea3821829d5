using Welletec.Plm.Common.Mapping;

namespace Welletec.Plm.AppServer.WebApi.DTO.WorkFlow.Routes;

/// <summary>
/// One process variable, filled by its Column names.
/// </summary>
public sealed class GetBPVariableOutputDto
{
    /// <summary>
    /// Имя переменной.
    /// </summary>
    [Column("_NAME")]
    public string Name { get; set; } = null!;

    /// <summary>
    /// Значение переменной.
    /// </summary>
    [Column("_VALUE")]
    public string? Value { get; set; }

    /// <summary>
    /// Параметр, будет ли перенесён процесс, из которого запущен данный процесс, внесёнными изменениями.
    /// True: изменения в данном параметре будут отражены в родительском маршруте.
    /// False: изменения в данном параметре будут отражены только в текущем маршруте.
    /// </summary>
    [Column("_READONLY")]
    public bool AllowToChangeValue { get; set; }
}
