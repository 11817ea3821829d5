namespace Welletec.Plm.AppServer.WebApi.DTO.Polynom;

/// <summary>
/// Текущее хранилище Polynom: разобранная строка подключения.
/// </summary>
public class CurrentStoragePolynomDto
{
    // Имя хранилища (ключ Storage)
    public string Storage { get; set; }

    // Адрес сервера (ключ Address)
    public string Host { get; set; }

    // Порт (ключ Port)
    public int Port { get; set; }
}
