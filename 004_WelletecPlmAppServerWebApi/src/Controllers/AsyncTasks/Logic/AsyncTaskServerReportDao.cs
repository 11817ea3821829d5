using Welletec.Plm.Common.Mapping;

namespace Welletec.Plm.AppServer.WebApi.Controllers.AsyncTasks.Logic;

/// <summary>
/// Объект доступа к данным асинхронной задачи серверного отчёта для маппинга данных из БД.
/// </summary>
public sealed class AsyncTaskServerReportDao
{
    /// <summary>
    /// Идентификатор.
    /// </summary>
    [Column("_ID")]
    public long Id { get; set; }

    /// <summary>
    /// Информация.
    /// </summary>
    [ColumnNullable("_INFO")]
    public string Info { get; set; }

    /// <summary>
    /// Результат.
    /// </summary>
    [ColumnNullable("_RESULT")]
    public string Result { get; set; }

    /// <summary>
    /// Дата и время начала.
    /// </summary>
    [Column("_START_DATE_TIME")]
    public DateTime StartDateTime { get; set; }

    /// <summary>
    /// Дата и время последней модификации.
    /// </summary>
    [Column("_MODIFIED_DATE_TIME")]
    public DateTime ModifiedDateTime { get; set; }

    /// <summary>
    /// Дата и время окончания.
    /// </summary>
    [ColumnNullable("_FINISH_DATE_TIME")]
    public DateTime? FinishDateTime { get; set; }

    /// <summary>
    /// Код ошибки.
    /// </summary>
    [ColumnNullable("_ERROR_CODE")]
    public string ErrorCode { get; set; }

    /// <summary>
    /// Описание ошибки.
    /// </summary>
    [ColumnNullable("_ERROR_MESSAGE")]
    public string ErrorMessage { get; set; }

    /// <summary>
    /// Идентификатор внешнего сервиса.
    /// </summary>
    [ColumnNullable("_EXTERNAL_SERVICE_ID")]
    public string ExternalServiceId { get; set; }

    /// <summary>
    /// Тип внешнего сервиса.
    /// </summary>
    [ColumnNullable("_EXTERNAL_SERVICE_TYPE")]
    public short? ExternalServiceType { get; set; }

    /// <summary>
    /// Состояние.
    /// </summary>
    [Column("_STATE")]
    public short State { get; set; }

    /// <summary>
    /// Идентификатор связанного серверного отчёта.
    /// </summary>
    [Column("_REPORT_ID")]
    public int ServerReportId { get; set; }

    /// <summary>
    /// Формат выгрузки серверного отчёта.
    /// </summary>
    [Column("_REPORT_EXPORT_FORMAT")]
    public short ServerReportExportFormat { get; set; }

    /// <summary>
    /// Имя файла с сохранённым результатом.
    /// </summary>
    [ColumnNullable("_REPORT_FILE_NAME")]
    public string ServerReportFileName { get; set; }
}
