using Welletec.Plm.AppServer.Metadata.Cache.Storages;
using Welletec.Plm.DbAccess;

namespace Welletec.Plm.AppServer.Metadata.Cache
{
    /// <summary>
    /// Контракт хранилища метаданных
    /// </summary>
    public interface IMetadataCache
    {
        /// <summary>
        /// Кэш субъектов (пользователей, ролей, организационной структуры)
        /// </summary>
        StorageInitializer<SubjectsStorage> Subjects { get; }

        /// <summary>
        /// Кэш атрибутов
        /// </summary>
        StorageInitializer<AttributesStorage> Attributes { get; }

        /// <summary>
        /// Кэш состояний
        /// </summary>
        StorageInitializer<StatesStorage> States { get; }

        /// <summary>
        /// Кэш типов
        /// </summary>
        StorageInitializer<TypesStorage> Types { get; }

        /// <summary>
        /// Кэш связей
        /// </summary>
        StorageInitializer<LinksStorage> Links { get; }

        /// <summary>
        /// Кэш специальных символов
        /// </summary>
        StorageInitializer<SpecCharactersStorage> SpecCharacters { get; }

        /// <summary>
        /// Обработчики событий
        /// </summary>
        StorageInitializer<EventHandlersStorage> EventHandlers { get; }

        /// <summary>
        /// Кэш ассоциаций типов
        /// </summary>
        StorageInitializer<TypeAssociationsStorage> TypeAssociations { get; }

        /// <summary>
        /// Получение актуальной версии метаданных
        /// </summary>
        /// <param name="db">Сессия базы данных</param>
        /// <returns>Номер версии</returns>
        long GetActualVersion(DbSession db);
    }
}
