namespace Welletec.Plm.AppServer.Contracts.Models
{
    /// <summary>
    /// Опции извлечения файла
    /// </summary>
    [System.Flags]
    public enum ExtractFileToTempOptions
    {
        /// <summary>
        /// Опция по умолчанию
        /// </summary>
        Default = 0,
        /// <summary>
        /// Восстановить полный путь
        /// </summary>
        RestoreFullPath = 0x1
    }
}
