namespace Welletec.Plm.AppServer.Contracts.Models
{
    /// <summary>
    /// Members after DoNotCopy are numbered implicitly as 1, 2 and 3. Inserting or reordering
    /// members changes the numbers of the later ones.
    /// </summary>
    public enum VersionCopyingOptions
    {
        /// <summary>
        /// Не выполнять копирование
        /// </summary>
        DoNotCopy = 0,
        /// <summary>
        /// Открывать копии в режиме только чтение.
        /// Для Редакций и Версий параметр не имеет значения, создается связь с головной структурой,
        /// дочерние файлы назначаются как в структуре.
        /// Для Ревизий файлы генерируются либо открываются на чтение
        /// </summary>
        CopyLink,
        /// <summary>
        /// Создавать копии для открываемых файлов, для каждого запрошенного объекта выполняеться
        /// копирование (под капотом CreateCopy). Пока не используется для Редакций и Версий,
        /// так как нет реализации
        /// </summary>
        CreateCopy,
        /// <summary>
        /// Создавать новую связанную версию. Пока не используется для Ревизий, нет реализации независимой метрики
        /// в параметрах генерации
        /// </summary>
        CreateVersion
    }
}
