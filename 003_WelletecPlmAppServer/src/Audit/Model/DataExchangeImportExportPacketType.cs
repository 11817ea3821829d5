namespace Welletec.Plm.AppServer.Audit.Model
{
    /// <summary>
    /// Тип операции для пакетов Обмена нейтральным форматом.
    /// </summary>
    public enum DataExchangeImportExportPacketType
    {
        /// <summary>
        /// Выгрузка из Welletec PLM.
        /// </summary>
        Export,

        /// <summary>
        /// Загрузка в Welletec PLM.
        /// </summary>
        Import
    }
}
