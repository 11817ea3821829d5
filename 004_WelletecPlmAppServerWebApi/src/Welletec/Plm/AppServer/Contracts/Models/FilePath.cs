using System.Runtime.InteropServices;
using System.Runtime.Serialization;

namespace Welletec.Plm.AppServer.Contracts.Models;

/// <summary>
/// Описывает путь к файлу на диске.
/// </summary>
[DataContract]
public class FilePath : IEquatable<FilePath>
{
    /// <summary>
    /// Создает экземпляр класса <see cref="FilePath"/>.
    /// </summary>
    public FilePath()
    {
        // Sending null through the Directory setter stores the root, so a fresh instance reads
        // back as an empty directory rather than null.
        Directory = null;
    }

    /// <summary>
    /// Создает экземпляр класса <see cref="FilePath"/>.
    /// </summary>
    /// <param name="directory">Путь к папке.</param>
    /// <param name="filename">Имя файла.</param>
    public FilePath(string directory, string filename)
    {
        Directory = directory;
        Filename = filename;
    }

    /// <summary>
    /// Создает экземпляр класса <see cref="FilePath"/>.
    /// </summary>
    /// <param name="fullFilePath">Полный путь к файлу.</param>
    public FilePath(string fullFilePath)
    {
        var directory = Path.GetDirectoryName(fullFilePath);

        Directory = directory;
        Filename = Path.GetFileName(fullFilePath);
    }

    /// <summary>
    /// Путь к папке с файлом относительно корневой папки хранилища.
    /// </summary>
    [DataMember(Name = "directory")]
    public string Directory
    {
        get => directory;
        set
        {
            // Empty or whitespace input is treated as the root ".", and separators are unified to
            // '/' before the checks below.
            directory = string.IsNullOrWhiteSpace(value) ? "." : value;
            directory = directory.Replace("\\", "/");
            // The first two characters are kept intact so that prefixes such as "./" or a leading
            // pair of separators survive the trim of trailing separators.
            if (directory.Length > 2)
            {
                var directoryContent = directory[2..];
                directory = directory[..2] + directoryContent.TrimEnd(Path.DirectorySeparatorChar, Path.AltDirectorySeparatorChar);
            }

            // A leading separator or a network prefix gets "." put in front, so the rooted and
            // network checks in ValidateDirectory judge the result as relative.
            if (IsNetworkPath(directory) || directory?.StartsWith(Path.DirectorySeparatorChar.ToString()) == true || directory.StartsWith(Path.AltDirectorySeparatorChar.ToString()))
                directory = "." + directory;

            // Validation runs on the adjusted field, and the stored value is then rebuilt from that
            // same adjusted value. A directory such as "a/b" becomes "a\b\", and the root becomes "".
            ValidateDirectory();
            directory = NormalizeDirectory(directory);
            directory = directory.Replace("/", "\\");
        }
    }

    /// <summary>
    /// Наименование файла.
    /// </summary>
    [DataMember(Name = "filename")]
    public string Filename
    {
        get => filename;
        set
        {
            // The field is assigned before validation, so a rejected name stays in the field even
            // though the setter throws.
            filename = value;
            ValidateFileName();
        }
    }

    /// <summary>
    /// Проверяет <see cref="Filename"/> на корректность.
    /// </summary>
    protected virtual void ValidateFileName()
    {
        if (string.IsNullOrWhiteSpace(filename))
        {
            throw new ArgumentException("Имя файла не может быть пустым.", nameof(Filename));
        }

        // Any single invalid character rejects the whole name.
        if (filename.Intersect(Path.GetInvalidFileNameChars()).Any())
        {
            throw new ArgumentException("Имя файла содержит недопустимые символы.", nameof(Filename));
        }
    }
    
    /// <summary>
    /// Проверяет <see cref="Directory"/> на корректность.
    /// </summary>
    protected virtual void ValidateDirectory()
    {
        // The checks run in order: invalid characters, rooted path, network path, then climbing
        // above the root. The first one that fails throws ArgumentException.
        if (directory.Intersect(Path.GetInvalidPathChars()).Any())
        {
            throw new ArgumentException("Путь к папке с файлом содержит недопустимые символы.", nameof(Directory));
        }

        if (Path.IsPathRooted(directory))
            throw new ArgumentException("Путь к папке с файлом не может быть абсолютным.", nameof(Directory));

        if (IsNetworkPath(directory))
            throw new ArgumentException("Путь к папке с файлом не может быть сетевым.", nameof(Directory));

        if (!IsDirectoryInsideParent(directory))
            throw new ArgumentException("Путь к папке с файлом не может выходить за пределы корневой папки.", nameof(Directory));
    }

    /// <summary>
    /// Проверяет является ли путь <paramref name="path"/> сетевым. 
    /// </summary>
    /// <param name="path">Путь для проверки.</param>
    public static bool IsNetworkPath(string path)
    {
        if (path == null)
            return false;

        if (!path.StartsWith(@"\\"))
            return false;

        return true;
    }

    /// <summary>
    /// Проверяет является ли путь <paramref name="directory"/> директорией из дочерних папок.
    /// </summary>
    public static bool IsDirectoryInsideParent(string directory)
    {
        // This is a count check, not a walk. "a/../b" passes (1 up, 2 down), "../a" fails on its
        // first segment, and "a/../../b" fails (2 up, 2 down).
        var directories = directory
            .Replace("\\", "/")
            .Split(new[] { '/' }, StringSplitOptions.RemoveEmptyEntries);

        if (directories.Any() && directories.First() == ParentTransitionSymbols)
            return false;

        var allDirectoriesCount = directories.Count();
        var parentDirectoryCount = directories.Count(d => ParentTransitionSymbols.Equals(d));
        var childrenDirectoryCount = allDirectoriesCount - parentDirectoryCount;
        
        return parentDirectoryCount <= childrenDirectoryCount;
    }

    /// <summary>
    /// Проверяет, имеют ли два объекта типа <see cref="FilePath"/> одинаковый путь.
    /// </summary>
    /// <param name="obj1">Первый объект.</param>
    /// <param name="obj2">Второй объект.</param>
    /// <returns><see langword="true"/>, если пути одинаковые, иначе <see langword="false"/>.</returns>
    public static bool operator ==(FilePath obj1, FilePath obj2)
    {
        if (ReferenceEquals(obj1, obj2))
            return true;

        if (obj1 is null)
            return false;

        return obj1.Equals(obj2);
    }

    /// <summary>
    /// Проверяет, имеют ли два объекта типа <see cref="FilePath"/> разный путь.
    /// </summary>
    /// <param name="obj1">Первый объект.</param>
    /// <param name="obj2">Второй объект.</param>
    /// <returns><see langword="false"/>, если пути одинаковые, иначе <see langword="true"/>.</returns>
    public static bool operator !=(FilePath obj1, FilePath obj2)
    {
        return !(obj1 == obj2);
    }

    /// <inheritdoc cref="object.Equals(object)"/>
    /// <param name="obj">Объект, с которым сравнивается текущий объект.</param>
    public override bool Equals(object obj)
    {
        return Equals(obj as FilePath);
    }

    /// <inheritdoc cref="IEquatable{T}.Equals(T)"/>
    /// <param name="other">Объект, с которым сравнивается текущий объект.</param>
    public bool Equals(FilePath other)
    {
        // "other == null" calls the overloaded ==, which returns early on ReferenceEquals, so this
        // does not recurse.
        if (other == null) return false;
        // Paths compare case-insensitively on every platform, and the hash uses the same comparer
        // so equal paths hash alike.
        return PathComparer.Equals(ToString(), other.ToString());
    }

    /// <inheritdoc cref="object.GetHashCode()"/>
    public override int GetHashCode()
    {
        return PathComparer.GetHashCode(ToString());
    }

    /// <inheritdoc cref="object.ToString"/>
    public override string ToString()
    {
        return GetSanitizedPath();
    }

    private string GetSanitizedPath()
    {
        return Path.Combine(Directory, Filename);
    }

    private static string GetSanitizedPath(string path)
    {
        string absolutePath;
        // A fake root is used only so GetRelativePath gets two rooted paths. The result is the
        // input made relative to that root, with ".." segments resolved.
        if (RuntimeInformation.IsOSPlatform(OSPlatform.Windows))
            absolutePath = String.Concat(@"C:\");
        else
            absolutePath = String.Concat(@"/");

        path = PathExtra.GetRelativePath(
            absolutePath.Replace("\\", "/"),
            Path.Combine(absolutePath, path).Replace("\\", "/"));

        return path.Replace("\\", "/");
    }

    private string NormalizeDirectory(string directory)
    {
        // Every spelling of the root maps to "", which keeps the stored form of the root directory
        // unchanged.
        if (string.IsNullOrWhiteSpace(directory) || directory.Equals($"{Path.DirectorySeparatorChar}") || directory.Equals($"{Path.AltDirectorySeparatorChar}") || directory.Equals($".{Path.DirectorySeparatorChar}") || directory.Equals($".{Path.AltDirectorySeparatorChar}") || directory.Equals("."))
        {
            return ""; // Обратно совместимый формат для корневой директории
        }

        string normalized = GetSanitizedPath(directory).TrimEnd(Path.DirectorySeparatorChar, Path.AltDirectorySeparatorChar);
        if (!string.IsNullOrWhiteSpace(normalized))
        {
            // Non-root directories always end with exactly one separator, for example "a/b" gives
            // "a/b/" before the later swap to '\'.
            normalized += Path.DirectorySeparatorChar;
        }
        return normalized;
    }

    public void Deconstruct(out string directory, out string filename)
    {
        directory = Directory;
        filename = Filename;
    }
    protected string directory;
    protected string filename;

    protected const string ParentTransitionSymbols = "..";
    private StringComparer PathComparer => StringComparer.OrdinalIgnoreCase;
}
