/*
 * Domain entity for a named user profile that owns a list of profile files and two pending lists
 * of files queued for adding and deleting. The file-list properties and lookups filter a snapshot
 * of the loaded list. AddMetaFile and DeleteMetaFile only queue entries and leave the loaded list
 * unchanged. Copy produces a renamed, non-system instance that keeps the same Id and is flagged as
 * a copy.
 */
using Welletec.Plm.AppServer.WebApi.DTO.DisplayOptions;
using CSharpFunctionalExtensions;

namespace Welletec.Plm.AppServer.WebApi.Controllers.DisplayOptions.Logic.Profiles;

public class UserProfile : Entity<int>
{
    // System - системный профиль пользователя
    public static readonly UserProfile System = new(3, "<Системный>", true, false) ;

    // Название профиля пользователя
    private string _name;
    /// <summary>
    /// Reading Name rebuilds the value object through the explicit cast, so the stored string is
    /// trimmed on each read and a null or over-255-character value throws.
    /// </summary>
    public virtual UserProfileName Name { get => (UserProfileName)_name; set => _name = value; }
    // Признак системного профиля пользователя
    private readonly bool _isSystem;
    public virtual bool IsSystem => _isSystem;
    // Признак копии профиля
    private readonly bool _isCopy;
    public virtual bool IsCopy => _isCopy;

    // Файлы конфигурации профиля
    private readonly List<UserProfileMetaFile> _metaFiles = [];

    // Файлы профиля, добавляемые к текущему
    private readonly List<UserProfileMetaFile> _metaFilesForAdding = [];

    // Файлы профиля, удаляемые из текущего
    private readonly List<UserProfileMetaFile> _metaFilesForDeleting = [];

    protected UserProfile() { }

    private UserProfile(int id, string name, bool isSystem, bool isCopy) : base(id)
    {
        _name = name;
        _isSystem = isSystem;
        _isCopy = isCopy;
    }

    // Конструктор нового профиля пользователя
    public UserProfile(UserProfileName name)
    {
        // IsCopy stays false and Id keeps its default here, and the string comes from a value
        // object that Create has already validated.
        _name = name ?? throw new ArgumentNullException(nameof(name));
        _isSystem = false;
    }

    public virtual UserProfile Copy(UserProfileName name)
    {
        ArgumentNullException.ThrowIfNull(name);
        // The comparison goes through the implicit string conversion, so it is ordinal and
        // case-sensitive: copying "Main" under the name "main" passes this check.
        if (_name == name)
            throw new InvalidOperationException("Нельзя создать копию профиля пользователя с таким же именем");
        if (_isSystem)
            throw new InvalidOperationException("Нельзя копировать системные профили пользователя");
        // The copy reuses this Id and starts with empty file lists, since none of the three lists
        // is carried over.
        return new UserProfile(Id, name,  false, true);
    }


    public virtual IReadOnlyList<UserProfileMetaFile> MetaFiles => _metaFiles.ToList();

    public virtual IReadOnlyList<UserProfileMetaFile> LayoutFiles => _metaFiles.Where(mf => mf.IsLayoutFile).ToList();
    public virtual IReadOnlyList<UserProfileMetaFile> ActiveLayoutFiles => _metaFiles.Where(mf => mf.IsLayoutFile && mf.IsActive).ToList();
    public virtual IReadOnlyList<UserProfileMetaFile> ActiveNonSystemLayoutFiles => _metaFiles.Where(mf => mf.IsLayoutFile && mf.IsActive && !mf.IsSystem).ToList();

    public virtual UserProfileMetaFile? GetMetaFileById(int id) => _metaFiles.FirstOrDefault(mf => mf.Id == id);
    public virtual UserProfileMetaFile? GetMetaFileByKey(string key) => _metaFiles.FirstOrDefault(mf => mf.Key == key);
    public virtual UserProfileMetaFile? GetNonSystemMetaFileByKey(string key) => _metaFiles.FirstOrDefault(mf => !mf.IsSystem && mf.Key == key);


    public virtual IReadOnlyList<UserProfileMetaFile> MetaFilesForAdding => _metaFilesForAdding.ToList();

    /// <summary>
    /// Only queues the file; it is not added to MetaFiles, so the lookups on this profile do not
    /// find it.
    /// </summary>
    public virtual void AddMetaFile(UserProfileMetaFile metaFile)
    {
        _metaFilesForAdding.Add(metaFile);
    }

    public virtual IReadOnlyList<UserProfileMetaFile> MetaFilesForDeleting => _metaFilesForDeleting.ToList();

    public virtual void DeleteMetaFile(UserProfileMetaFile metaFile)
    {
        _metaFilesForDeleting.Add(metaFile);
    }

    public virtual ProfileDto ConvertToDto()
    {
        return new ProfileDto
        {
            Id = Id,
            Name = Name,
            IsSystem = IsSystem
        };
    }
}
