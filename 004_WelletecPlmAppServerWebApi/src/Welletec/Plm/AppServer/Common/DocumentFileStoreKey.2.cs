namespace Welletec.Plm.AppServer.Common;

/// <summary>
/// Ключ для получения путей к файлам в хранилище.
/// </summary>
public abstract class DocumentFileStoreKey
{
    /// <summary>
    /// Форматирует значения ключа в строку.
    /// </summary>
    public abstract string Format();
}
