using Welletec.Plm.Common.Mapping;

namespace Welletec.Plm.AppServer.WebApi.DTO.Integrator;

/// <summary>
/// Класс выходной модели получения статуса файла.
/// </summary>
public class GetFileStatusOutputDto
{
    /// <summary>
    /// Статус файла.
    /// </summary>
    [Column("_STATUS")]
    public int Status {get; set; }
}
