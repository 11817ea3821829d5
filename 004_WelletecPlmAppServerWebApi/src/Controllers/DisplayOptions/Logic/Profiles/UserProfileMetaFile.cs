using Welletec.Plm.AppServer.WebApi.DTO.DisplayOptions;
using CSharpFunctionalExtensions;
using System.Text;
using System.IO;

namespace Welletec.Plm.AppServer.WebApi.Controllers.DisplayOptions.Logic.Profiles;

/// <summary>
/// Profile file entity. Content can be null, and the proxy subclass fills it lazily.
/// </summary>
public class UserProfileMetaFile : Entity<int>
{
    // Ключ файла конфигурации
    private readonly string _key;
    public virtual string Key => _key;

    // Название файла
    private readonly string _filePath;
    public virtual string FilePath => _filePath;

    // Оригинальное название файла
    private string _name;
    public virtual string Name { get => _name; set => _name = value; }

    // Размер файла в байтах
    private readonly long _fileSize;
    public virtual long FileSize => _fileSize;

    // Признак системного файла
    private readonly bool _isSystem;
    public virtual bool IsSystem => _isSystem;

    private readonly bool _isActive;
    public virtual bool IsActive => _isActive;

    // Содержимое файла
    private byte[]? _content;
    public virtual byte[]? Content
    {
        get => _content;
        set => _content = value;
    }

    /// <summary>
    /// Установить содержимое файла
    /// </summary>
    public virtual void SetContent(string content)
    {
        // Stores UTF-8 bytes with no byte order mark. A null string throws.
        _content = Encoding.UTF8.GetBytes(content);
    }

    protected UserProfileMetaFile() { }

    // Конструктор нового файла профиля пользователя
    public UserProfileMetaFile(string key, string name)
    {
        _key = key;
        _name = name;
        _isSystem = false;
        _isActive = true;
    }

    /// <summary>
    /// A key that starts with this prefix marks a layout file. Changing the prefix would reclassify
    /// files already stored.
    /// </summary>
    public const string LAYOUT_FILE_KEY_PREFIX = "WebClient.Layout";

    // Создание файла конфигурации визуального представления
    public static UserProfileMetaFile CreateLayoutFile(string viewCode, string layoutFileName)
    {
        // For example, viewCode "Parts" and layoutFileName "Grid" give the key
        // "WebClient.Layout.Parts.Grid" and the name "Grid.json.txt".
        string key = CreateLayoutFileKey(viewCode, layoutFileName);
        string? name = layoutFileName + ".json.txt";
        return new UserProfileMetaFile(key, name);
    }

    public static string CreateLayoutFileKey(string viewCode, string layoutFileName) => $"{LAYOUT_FILE_KEY_PREFIX}.{viewCode}.{layoutFileName}";

    // Имя расширения файла
    public virtual string FileExtension => Path.GetExtension(Name);

    public virtual bool IsLayoutFile
    {
        // No StringComparison is passed, so this is a case-sensitive prefix test under the current
        // culture.
        get { return Key.StartsWith(LAYOUT_FILE_KEY_PREFIX); }
    }

    /// <summary>
    /// Дата и время последнего изменения. Не требеуется изменять снаружи домена.
    /// </summary>
    private readonly DateTime? _lastChangedDateTime;
    public virtual DateTime? LastChangedDateTime => _lastChangedDateTime;

    /// <summary>
    /// Идентификатор пользователя, внесшего последнее изменение. Не требеуется изменять снаружи домена.
    /// </summary>
    private readonly int? _lastChangedUserId;
    public virtual int? LastChangedUserId => _lastChangedUserId;

    /// <summary>
    /// Логин пользователя, внесшего последнее изменение. Не требуется изменять снаружи домена.
    /// </summary>
    private readonly string? _lastChangedUserLogin;
    public virtual string? LastChangedUserLogin => _lastChangedUserLogin;

    /// <summary>
    /// ФИО пользователя, внесшего последнее изменение. Не требуется изменять снаружи домена.
    /// </summary>
    private readonly string? _lastChangedUserFullName;
    public virtual string? LastChangedUserFullName => _lastChangedUserFullName;

    public virtual UserProfileMetaFileDto ConvertToDto()
    {
        return new UserProfileMetaFileDto
        {
            Id = Id,
            Key = Key,
            FilePath = FilePath,
            Name = Name,
            FileExtension = FileExtension,
            FileSize = FileSize,
            LastChangedDateTime = LastChangedDateTime,
            LastChangedUserId = LastChangedUserId,
            LastChangedUserLogin = LastChangedUserLogin,
            LastChangedUserFullName = LastChangedUserFullName,
            IsLayoutFile = IsLayoutFile,
            IsSystem = IsSystem,
            IsActive = IsActive
        };
    }
}
