namespace Welletec.Plm.AppServer.WebApi.Controllers.SystemInfo.Dto;

/// <summary>
/// Описание Сервера Приложений
/// </summary>
public class ServerDescriptionDto
{
    // Идентификатор сервера
    public string Identifier { get; set; }

    // Версия сервера
    public string Version { get; set; }

    // Идентификатор продукта
    public Guid ProductId { get; set; }
}
