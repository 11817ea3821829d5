using Welletec.Plm.AppServer.WebApi.Enums;
using Welletec.Plm.Common.Mapping;

namespace Welletec.Plm.AppServer.WebApi.DTO.AsyncTasks;

/// <summary>
/// One background conversion task row, mapped by column name. Properties under ColumnNullable have
/// nullable types. The value-typed properties under Column (Id, the start and modified dates,
/// State, UserId) cannot hold null. _INFO maps to DisplayInfo here but to DisplayName in
/// ServerReportAsyncTaskDto. Id is a long, while UserId is an int.
/// </summary>
public sealed class BackgroundConversionAsyncTaskDto
{
    /// <summary>
    ///     Id
    /// </summary>
    [Column("_ID")]
    public long Id { get; set; }

    /// <summary>
    ///     Отображаемая информация
    /// </summary>
    [ColumnNullable("_INFO")]
    public string? DisplayInfo { get; set; }

    /// <summary>
    ///     Результат выполнения
    /// </summary>
    [ColumnNullable("_RESULT")]
    public string? Result { get; set; }

    /// <summary>
    ///     Дата и время запуска
    /// </summary>
    [Column("_START_DATE_TIME")]
    public DateTime StartDateTime { get; set; }

    /// <summary>
    ///     Дата и время последнего обновления
    /// </summary>
    [Column("_MODIFIED_DATE_TIME")]
    public DateTime ModifiedDateTime { get; set; }

    /// <summary>
    ///     Дата и время завершения обработки
    /// </summary>
    [ColumnNullable("_FINISH_DATE_TIME")]
    public DateTime? FinishDateTime { get; set; }

    /// <summary>
    ///     Код ошибки
    /// </summary>
    [ColumnNullable("_ERROR_CODE")]
    public string? ErrorCode { get; set; }

    /// <summary>
    ///     Сообщение об ошибке
    /// </summary>
    [ColumnNullable("_ERROR_MESSAGE")]
    public string? ErrorMessage { get; set; }

    /// <summary>
    ///     Id сервиса, режим работы которого обрабатывал данную задачу
    /// </summary>
    [ColumnNullable("_EXTERNAL_SERVICE_ID")]
    public string? ExternalServiceId { get; set; }

    /// <summary>
    ///     Тип сервиса, режим работы которого обрабатывал данную задачу
    /// </summary>
    [ColumnNullable("_EXTERNAL_SERVICE_TYPE")]
    public AsyncTaskExternalServiceTypes? ExternalServiceType { get; set; }

    /// <summary>
    ///     Состояние задачи
    /// </summary>
    [Column("_STATE")]
    public AsyncTaskStates State { get; set; }

    /// <summary>
    ///     Id инициатора выполнения задачи
    /// </summary>
    [Column("_USER_ID")]
    public int UserId { get; set; }

    /// <summary>
    ///     Логин инициатора выполнения задачи
    /// </summary>
    [Column("_USER_NAME")]
    public string? UserLogin { get; set; }

    /// <summary>
    ///     Полное имя инициатора выполнения задачи
    /// </summary>
    [Column("_USER_FULLNAME")]
    public string? UserFullName { get; set; }
}
