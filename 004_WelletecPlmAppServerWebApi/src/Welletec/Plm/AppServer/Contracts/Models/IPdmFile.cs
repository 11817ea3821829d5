namespace Welletec.Plm.AppServer.Contracts.Models
{
    /// <summary>
    /// Read-only view of a stored file: its own id, the owning document id, path, properties and
    /// flags.
    /// </summary>
    public interface IPdmFile
    {
        int Id { get; }
        int DocumentId { get; }
        FilePath Path { get; }
        bool IsReadOnly { get; }
        FileProperties Properties { get; }
        /// <summary>
        /// Признак необходимости создавать новый файл с уникальным именем невзирая на наличие файла с таким именем на диске
        /// </summary>
        bool ForceUniqueName { get; }
    }
}
