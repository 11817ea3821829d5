namespace Welletec.Plm.AppServer.WebApi.DTO.AsyncTasks;

/// <summary>
/// Carries no validation attributes. IsSuccess binds as false when it is absent from the body.
/// </summary>
public sealed class ReceiveGSSCallbackDto
{
    /// <summary>
    ///     Имя базы данных для осуществления обратного вызова
    /// </summary>
    public string? CallbackDatabaseName { get; set; }

    /// <summary>
    ///     Значение, указывающее, выполнен ли запрос успешно
    /// </summary>
    public bool IsSuccess { get; set; }

    /// <summary>
    ///     Код ошибки
    /// </summary>
    public string? ErrorCode { get; set; }

    /// <summary>
    ///     Сообщение об ошибке
    /// </summary>
    public string? ErrorMessage { get; set; }

    /// <summary>
    ///     Вывод
    /// </summary>
    public string? Output { get; set; }
}
