using Welletec.Plm.AppServer.Contracts.Models;

namespace Welletec.Plm.AppServer.Common;

/// <summary>
/// Ключ файла в хранилище.
/// </summary>
public abstract class DocumentFileStoreItemKey
{
    /// <summary>
    /// Ключ хранилища.
    /// </summary>
    public abstract DocumentFileStoreKey BaseStore { get; }

    /// <summary>
    /// Форматирует значения ключа в строку.
    /// </summary>
    /// <param name="file">Файл проекта.</param>
    public abstract string Format(IPdmFile file);
}

/// <summary>
/// Ключ файла в хранилище.
/// </summary>
/// <typeparam name="TStore">Тип DocumentFileStoreKey</typeparam>
public abstract class DocumentFileStoreItemKey<TStore>: DocumentFileStoreItemKey
where TStore: DocumentFileStoreKey
{
    /// <summary>
    /// Ключ хранилища.
    /// </summary>
    public TStore Store { get; }

    /// <summary>
    /// This exposes the typed store through the untyped base, so callers without TStore can still
    /// reach the store key.
    /// </summary>
    public override DocumentFileStoreKey BaseStore => Store;

    protected DocumentFileStoreItemKey(TStore key)
    {
        // A null key is accepted and will surface as a null BaseStore.
        Store = key;
    }
}
