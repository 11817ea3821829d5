/*
 * Wraps a user profile so that its file list is loaded from the display-options gateway on first
 * use. The first read of MetaFiles maps each row returned for the profile Id into a lazily loading
 * file proxy. It appends these proxies to the files the wrapped profile already holds, writes the
 * combined list back into the wrapped profile and marks the load done. The filters and lookups
 * read MetaFiles first and then delegate to the wrapped profile. Queued additions and deletions
 * skip loading and go straight to the wrapped profile.
 */
using Welletec.Plm.AppServer.WebApi.Controllers.DisplayOptions.Logic.Common;
using Welletec.Plm.AppServer.WebApi.DTO.DisplayOptions;

namespace Welletec.Plm.AppServer.WebApi.Controllers.DisplayOptions.Logic.Profiles;

public sealed class UserProfileProxy : UserProfile, IEntityProxy<UserProfile, int>
{
    private readonly UserProfile _subject;
    private readonly IDisplayOptionsGateway _displayOptionsGateway;

    // Еще не загружался список файлов
    private bool _metaFilesIsInitialized = false;

    public UserProfile Subject
    {
        get => _subject;
    }

    public UserProfileProxy(UserProfile subject, IDisplayOptionsGateway displayOptionsGateway)
    {
        _subject = subject ?? throw new ArgumentNullException(nameof(subject));
        _displayOptionsGateway = displayOptionsGateway ?? throw new ArgumentNullException(nameof(displayOptionsGateway));
    }

    /// <summary>
    /// Overridden members route to the wrapped profile, because the proxy's own inherited fields
    /// are never set.
    /// </summary>
    public override int Id => _subject.Id;
    public override UserProfileName Name { get => _subject.Name; set => _subject.Name = value; }
    public override bool IsSystem => _subject.IsSystem;
    public override bool IsCopy => _subject.IsCopy;
    /// <summary>
    /// The copy has the same Id, so its new proxy starts unloaded and loads the same profile's
    /// files on first use.
    /// </summary>
    public override UserProfile Copy(UserProfileName name)
    {
        UserProfile copy = _subject.Copy(name);
        return new UserProfileProxy(copy, _displayOptionsGateway);
    }

    public override IReadOnlyList<UserProfileMetaFile> MetaFiles
    {
        get
        {
            List<UserProfileMetaFile> metaFiles = _subject.MetaFiles.ToList();

            if (_metaFilesIsInitialized)
                return metaFiles;

            // The flag is set only after this call and the write-back succeed, so if the gateway
            // throws, the next read tries again.
            List<UserProfileMetaFile> additionalMetaFiles = _displayOptionsGateway.GetUserProfileMetaFiles(Id)
                .Select(MapMetaFile)
                .ToList();
            metaFiles.AddRange(additionalMetaFiles);

            // Writing back lets the wrapped profile's filters and lookups see the loaded files,
            // and after this each read returns a fresh copy of that list.
            EntityReflectionHelper.SetValueToFieldByPropertyIntEntity(_subject, nameof(MetaFiles), metaFiles);

            _metaFilesIsInitialized = true;
            return metaFiles;
        }
    }

    private UserProfileMetaFile MapMetaFile(UserProfileMetaFileDao dao)
    {
        // Fields are filled by reflection from the row and Content is left empty, so the returned
        // proxy loads it later using the row's Id.
        UserProfileMetaFile metaFile = EntityReflectionHelper.CreateIntEntity<UserProfileMetaFile>();

        EntityReflectionHelper.SetIntId(metaFile, dao.Id);
        EntityReflectionHelper.SetValueToFieldByPropertyIntEntity(metaFile, nameof(metaFile.Key), dao.Key);
        EntityReflectionHelper.SetValueToFieldByPropertyIntEntity(metaFile, nameof(metaFile.FilePath), dao.FilePath);
        EntityReflectionHelper.SetValueToFieldByPropertyIntEntity(metaFile, nameof(metaFile.Name), dao.Name);
        EntityReflectionHelper.SetValueToFieldByPropertyIntEntity(metaFile, nameof(metaFile.FileSize), dao.FileSize);
        EntityReflectionHelper.SetValueToFieldByPropertyIntEntity(metaFile, nameof(metaFile.LastChangedDateTime), dao.LastChangedDateTime);
        EntityReflectionHelper.SetValueToFieldByPropertyIntEntity(metaFile, nameof(metaFile.LastChangedUserId), dao.LastChangedUserId);
        EntityReflectionHelper.SetValueToFieldByPropertyIntEntity(metaFile, nameof(metaFile.LastChangedUserLogin), dao.LastChangedUserLogin);
        EntityReflectionHelper.SetValueToFieldByPropertyIntEntity(metaFile, nameof(metaFile.LastChangedUserFullName), dao.LastChangedUserFullName);
        EntityReflectionHelper.SetValueToFieldByPropertyIntEntity(metaFile, nameof(metaFile.IsSystem), dao.IsSystem);
        EntityReflectionHelper.SetValueToFieldByPropertyIntEntity(metaFile, nameof(metaFile.IsActive), dao.IsActive);

        return new UserProfileMetaFileProxy(metaFile, _displayOptionsGateway);
    }

    public override IReadOnlyList<UserProfileMetaFile> LayoutFiles
    {
        get
        {
            // Forces the load; without it the wrapped profile would filter a list that has not yet
            // been filled from the gateway.
            _ = MetaFiles;
            return _subject.LayoutFiles;
        }
    }
    public override IReadOnlyList<UserProfileMetaFile> ActiveLayoutFiles
    {
        get
        {
            _ = MetaFiles;
            return _subject.ActiveLayoutFiles;
        }
    }
    public override IReadOnlyList<UserProfileMetaFile> ActiveNonSystemLayoutFiles
    {
        get
        {
            _ = MetaFiles;
            return _subject.ActiveNonSystemLayoutFiles;
        }
    }
    public override UserProfileMetaFile? GetMetaFileById(int id)
    {
        _ = MetaFiles;
        return _subject.GetMetaFileById(id);
    }
    public override UserProfileMetaFile? GetMetaFileByKey(string key)
    {
        _ = MetaFiles;
        return _subject.GetMetaFileByKey(key);
    }
    public override UserProfileMetaFile? GetNonSystemMetaFileByKey(string key)
    {
        _ = MetaFiles;
        return _subject.GetNonSystemMetaFileByKey(key);
    }

    /// <summary>
    /// These lists are kept apart from the loaded files and are never merged into them.
    /// </summary>
    public override IReadOnlyList<UserProfileMetaFile> MetaFilesForAdding => _subject.MetaFilesForAdding;
    public override void AddMetaFile(UserProfileMetaFile metaFile) => _subject.AddMetaFile(metaFile);
    public override IReadOnlyList<UserProfileMetaFile> MetaFilesForDeleting => _subject.MetaFilesForDeleting;
    public override void DeleteMetaFile(UserProfileMetaFile metaFile) => _subject.DeleteMetaFile(metaFile);

    public override ProfileDto ConvertToDto() => _subject.ConvertToDto();
}
