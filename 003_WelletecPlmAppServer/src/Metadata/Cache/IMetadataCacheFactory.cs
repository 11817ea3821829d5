namespace Welletec.Plm.AppServer.Metadata.Cache
{
    /// <summary>
    /// Фабрика контрактов хранилища метаданных
    /// </summary>
    public interface IMetadataCacheFactory
    {
        /// <summary>
        /// Создание объекта хранилища метаданных
        /// </summary>
        IMetadataCache Create();
    }
}
