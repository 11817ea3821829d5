using Welletec.Plm.Common.Mapping;

namespace Welletec.Plm.AppServer.WebApi.DTO.Report;

/// <summary>
/// Отчёт, использующий шаблон (режим 1 информации о шаблоне).
/// </summary>
public sealed class GetTemplateMode1OutputDto
{
    [Column("_ID_REPORT")]
    public int ReportId { get; set; }
}
