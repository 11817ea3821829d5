using System.Runtime.InteropServices;
using System.Text;

namespace Welletec.Plm.AppServer.Contracts.Models;

/// <summary>
/// Предоставляет дополнительные статические методы для создания, изменения и вывода сведений о пути 
/// к файлам и каталогам в едином вызываемом объекте.
/// </summary>
internal static class PathExtra
{
    /// <summary>
    /// Возвращает относительный путь от одного пути к другому.
    /// </summary>
    /// <param name="path1">
    /// Исходный путь или каталог.
    /// Этот путь всегда считается каталогом.
    /// Например, при вычислении относительного пути от "c:\a\b\foo.txt" до "c:\a\c" "c:\a\b" считается текущим каталогом.
    /// </param>
    /// <param name="path2">
    /// Путь, в который вы переходите. Это может быть файл или каталог.
    /// </param>
    /// <returns>Относительный путь от path1 до path2.</returns>
    public static string GetRelativePath(string path1, string path2)
    {
        // Both arguments must be rooted. On Windows, paths on different drives return path2
        // unchanged.
        if (!Path.IsPathRooted(path1) || !Path.IsPathRooted(path2))
        {
            throw new ArgumentException("both paths need to be rooted/full directory");
        }
        return GetRelativePath(path1, path2, Path.DirectorySeparatorChar, true);
    }

    /// <summary>
    /// Возвращает относительный путь от одного пути к другому.
    /// </summary>
    /// <param name="path1">
    /// Исходный каталог.
    /// Этот путь всегда считается каталогом.
    /// Например, при вычислении относительного пути от "c:\a\b\foo.txt" до "c:\a\c" "c:\a\b" считается текущим каталогом.
    /// </param>
    /// <param name="path2">
    /// Путь, в который вы переходите. Это может быть файл или каталог.
    /// </param>
    /// <param name="separator">Строка-разделитель, используемая между директориями пути.</param>
    /// <param name="includeDirectoryTraversals">Добавить переход на уровень выше в относительном пути?</param>
    /// <returns>Относительный путь от path1 до path2.</returns>
    /// <exception cref="ArgumentException">
    /// Значение path1 равно null или является пустым.
    /// - или -
    /// Значение path2 равно null или является пустым.
    /// </exception>
    public static string GetRelativePath(string path1, string path2, char separator, bool includeDirectoryTraversals)
    {
        if (string.IsNullOrEmpty(path1))
            throw new ArgumentException("Path must have a value", nameof(path1));
        if (string.IsNullOrEmpty(path2))
            throw new ArgumentException("Path must have a value", nameof(path2));

        path1 = Path.GetFullPath(path1);
        path2 = Path.GetFullPath(path2);

        StringComparison comparer;
        if (RuntimeInformation.IsOSPlatform(OSPlatform.Windows))
        {
            comparer = StringComparison.OrdinalIgnoreCase;
            if (!String.Equals(Path.GetPathRoot(path1), Path.GetPathRoot(path2), comparer)) // сравнение дисков
                return path2;
        }
        else
        { 
            comparer = StringComparison.Ordinal;
        }

        int offset = 0;
        // The last element of path1 is dropped as a file name, so a path1 ending in a separator
        // gives an empty last element and acts as a directory.
        var fromRelativePathParts = path1.Split(Path.DirectorySeparatorChar, Path.AltDirectorySeparatorChar); // path1 включает имя файла
        var toRelativePathParts = path2.Split(Path.DirectorySeparatorChar, Path.AltDirectorySeparatorChar);   // path2 включает имя файла

        int fromRelativePathPartsLength = fromRelativePathParts.Length - 1; // пропускаем элемент имени файла
        int toRelativePathPartsLength = toRelativePathParts.Length;
        // The loop advances over the shared leading segments. It stops early when one side has run
        // out of segments while the other still has more than one left.
        int count = Math.Min(fromRelativePathPartsLength, toRelativePathPartsLength);

        // считаем ли мы только частичные пути или выбираем один, в котором есть имя файла?
        while (offset < count &&
                          string.Equals(fromRelativePathParts[offset], toRelativePathParts[offset], comparer) &&
                          // any remaining parts have to be in the child...
                                                                                   !((fromRelativePathPartsLength == offset && toRelativePathPartsLength > offset + 1) ||
                // unless both are identical and there are no remaining parts
                                                                                   (fromRelativePathPartsLength > offset && toRelativePathPartsLength == offset + 1)))
        {
            offset++;
        }

        var relativePath = new StringBuilder();

       
        // When path2 is only one segment longer than path1 and they match at the offset, the
        // result is an empty string.
        if (fromRelativePathPartsLength + 1 == toRelativePathPartsLength && 
            !string.IsNullOrEmpty(fromRelativePathParts[offset]) && 
            string.Equals(fromRelativePathParts[offset], toRelativePathParts[offset], comparer)) // вернуть корневой путь вместо относительного
        {
            return relativePath.ToString();
        }
        
        // Each remaining segment of path1 adds one "..". For example, from "/x/y/" to "/x/z/f" the
        // result is "../z/f".
        if (includeDirectoryTraversals)
        {
            // Получить путь назначения из пути источника
            for (int i = offset; i < fromRelativePathPartsLength; i++)
                relativePath.Append($"..{separator}");
        }

        // Собрать часть пути назначения (суффикс)
        for (int i = offset; i < toRelativePathPartsLength - 1; i++)
            relativePath.Append($"{toRelativePathParts[i]}{separator}");

        // Нужно ли добавить имя файла?
        if (!string.IsNullOrEmpty(toRelativePathParts[toRelativePathPartsLength - 1]))
            relativePath.Append(toRelativePathParts[toRelativePathPartsLength - 1]);

        return relativePath.ToString();
    }
}
