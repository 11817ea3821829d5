using System;
using System.Collections.Generic;
using System.Linq;
using CSharpFunctionalExtensions;
using Welletec.Plm.AppServer.WebApi.Controllers.DisplayOptions.Logic.Common;

namespace Welletec.Plm.AppServer.WebApi.Controllers.DisplayOptions.Logic.Profiles;

/// <summary>
/// Репозиторий профилей пользователей.
/// </summary>
public sealed class UserProfileRepository
{
    /// <summary>
    /// Шлюз для работы с данными опций отображения.
    /// </summary>
    private readonly IDisplayOptionsGateway _displayOptionsGateway;

    /// <summary>
    /// Конструктор класса.
    /// </summary>
    /// <param name="displayOptionsGateway">Шлюз для работы с данными опций отображения.</param>
    public UserProfileRepository(IDisplayOptionsGateway displayOptionsGateway)
    {
        // The gateway is also handed to every proxy that Map creates, so the repository and the
        // profiles it returns share one gateway.
        _displayOptionsGateway = displayOptionsGateway;
    }

    /// <summary>
    /// Получить все профили пользователей.
    /// </summary>
    /// <returns>Коллекция профилей пользователей.</returns>
    public IReadOnlyList<UserProfile> GetAll()
    {
        // Each call reads the full profile list from the gateway and wraps every item in a new
        // proxy, so two calls never return the same instances.
        return _displayOptionsGateway.GetUserProfiles().Select(Map).ToList();
    }

    /// <summary>
    /// Получить профили пользователей из коллекции идентификаторов.
    /// </summary>
    /// <param name="ids">Коллекция идентификаторов профилей.</param>
    /// <returns>Коллекция профилей пользователей.</returns>
    public IReadOnlyList<UserProfile> GetByIds(IEnumerable<int> ids)
    {
        // Ids that match no profile are skipped without error. An empty id collection gives an
        // empty list.
        return _displayOptionsGateway.GetUserProfiles().Where(up => ids.Contains(up.Id)).Select(Map).ToList();
    }

    /// <summary>
    /// Получить профиль пользователя по его идентификатору.
    /// </summary>
    /// <param name="id">Идентификатор профиля пользователя.</param>
    /// <returns>Объект результата с профилем пользователя.</returns>
    /// <remarks>У результата может быть ошибка, если профиль не найден.</remarks>
    public Result<UserProfile> GetById(int id)
    {
        // Names and ids are not indexed here. Every lookup scans the full list fetched from the
        // gateway.
        UserProfileDao userProfileDao = _displayOptionsGateway.GetUserProfiles().FirstOrDefault(up => up.Id == id);

        if (userProfileDao == null)
        {
            return Result.Failure<UserProfile>($"Профиль пользователя с идентификатором \"{id}\" не существует");
        }

        return Result.Success(Map(userProfileDao));
    }

    /// <summary>
    /// Получить профиль пользователя по его имени.
    /// </summary>
    /// <param name="name">Уникальное имя профиля пользователя.</param>
    /// <returns>Объект результата с профилем пользователя.</returns>
    /// <remarks>У результата может быть ошибка, если профиль не найден.</remarks>
    public Result<UserProfile> GetByName(string name)
    {
        // Plain string equality, so the match is case-sensitive and exact. Save relies on this
        // lookup to enforce unique names.
        UserProfileDao userProfileDao = _displayOptionsGateway.GetUserProfiles().FirstOrDefault(up => up.Name == name);

        if (userProfileDao == null)
        {
            return Result.Failure<UserProfile>($"Профиль пользователя с именем \"{name}\" не существует");
        }

        return Result.Success(Map(userProfileDao));
    }

    /// <summary>
    /// Получить профиль пользователя и файл метаданных по его идентификатору файла метаданных.
    /// </summary>
    /// <param name="id">Идентификатор файла метаданных.</param>
    /// <returns>Объект результата с профилем пользователя и файлом метаданных.</returns>
    /// <remarks>У результата может быть ошибка, если файл метаданных не найден.</remarks>
    public Result<(UserProfile Profile, UserProfileMetaFile ProfileMetaFile)> GetMetaFileById(int id)
    {
        // Linear search over every profile's meta files. The first profile holding a file with
        // this id wins.
        foreach (UserProfile userProfile in GetAll())
        {
            UserProfileMetaFile metaFile = userProfile.MetaFiles.FirstOrDefault(mf => mf.Id == id);

            if (metaFile != null)
            {
                return Result.Success((userProfile, metaFile));
            }
        }

        return Result.Failure<(UserProfile, UserProfileMetaFile)>(
            $"Файл метаданных с идентификатором \"{id}\" не существует");
    }

    /// <summary>
    /// Сохранить профиль пользователя.
    /// </summary>
    /// <param name="profile">Профиль пользователя.</param>
    /// <exception cref="InvalidOperationException">Броситься, если профиль пользователя с таким именем уже существует
    /// или изменяемый профиль пользователя не существует.</exception>
    public void Save(UserProfile profile)
    {
        // The order of the checks matters. A copy still carries the source profile's positive Id,
        // so IsCopy must be tested before Id > 0, or the copy would overwrite its source.
        ArgumentNullException.ThrowIfNull(profile, nameof(profile));

        if (profile.IsCopy)
        {
            AddAsCopy(profile);
        }
        else if (profile.Id > 0)
        {
            Update(profile);
        }
        else
        {
            Add(profile);
        }
        
        // Deletions run before additions, and only once the profile itself has been registered or
        // updated.
        foreach (UserProfileMetaFile deletedMetaFile in profile.MetaFilesForDeleting)
        {
            DeleteMetaFile(profile, deletedMetaFile);
        }

        // The pending lists are emptied after processing so that a second Save does not replay the
        // same deletions or additions.
        profile.SetValueToFieldByPropertyIntEntity(nameof(UserProfile.MetaFilesForDeleting), new List<UserProfileMetaFile>());

        foreach (UserProfileMetaFile metaFile in profile.MetaFilesForAdding)
        {
            // A key that already exists is updated in place rather than duplicated. The pending
            // item then takes the stored file's id, so callers holding it see the real id.
            UserProfileMetaFile currentMetaFile = profile.GetMetaFileByKey(metaFile.Key);

            if (currentMetaFile == null)
            {
                AddMetaFile(profile, metaFile);
            }
            else
            {
                currentMetaFile.Name = metaFile.Name;
                currentMetaFile.Content = metaFile.Content;

                UpdateMetaFile(profile, currentMetaFile);

                metaFile.SetIntId(currentMetaFile.Id);
            }
        }

        profile.SetValueToFieldByPropertyIntEntity(nameof(UserProfile.MetaFilesForAdding), new List<UserProfileMetaFile>());
    }

    /// <summary>
    /// Добавить профиль пользователя.
    /// </summary>
    /// <param name="profile">Профиль пользователя.</param>
    /// <exception cref="InvalidOperationException">Броситься, если профиль пользователя с таким именем уже существует.
    /// </exception>
    private void Add(UserProfile profile)
    {
        // Names must be unique across all profiles, including system ones.
        if (GetByName(profile.Name).IsSuccess)
        {
            throw new InvalidOperationException(
                $"Профиль пользователя с именем \"{profile.Name}\" уже существует");
        }

        // The id comes from the gateway. Whatever Id the profile had before (zero or negative) is
        // replaced.
        int userProfileId = _displayOptionsGateway.RegisterUserProfile(profile.Name);

        profile.SetIntId(userProfileId);
    }

    /// <summary>
    /// Добавить профиль пользователя как копию.
    /// </summary>
    /// <param name="profile">Профиль пользователя.</param>
    /// <exception cref="InvalidOperationException">Броситься, если профиль пользователя с таким именем уже существует
    /// или профиль пользователя не существует.</exception>
    private void AddAsCopy(UserProfile profile)
    {
        // Here profile.Id is the id of the source profile, not of the new copy.
        Result<UserProfile> existingProfileResult = GetById(profile.Id);

        if (existingProfileResult.IsFailure)
        {
            throw new InvalidOperationException(existingProfileResult.Error);
        }

        if (GetByName(profile.Name).IsSuccess)
        {
            throw new InvalidOperationException(
                $"Профиль пользователя с именем \"{profile.Name}\" уже существует");
        }

        UserProfile existingProfile = existingProfileResult.Value;

        // The gateway copies by name: the source name and the new name.
        int userProfileId =
            _displayOptionsGateway.RegisterUserProfileCopy(existingProfile.Name, profile.Name);

        profile.SetIntId(userProfileId);
        // Once IsCopy is cleared and the new id is set, the next Save goes down the Update branch
        // instead of copying again.
        profile.SetValueToFieldByPropertyIntEntity(nameof(UserProfile.IsCopy), false);
        // The copy takes the meta file list of the newly registered profile, so later edits use the
        // copy's own meta file ids and do not touch the source's files.
        profile.SetValueToFieldByPropertyIntEntity(
            nameof(UserProfile.MetaFiles), GetById(userProfileId).Value.MetaFiles.ToList());
    }

    /// <summary>
    /// Обновить профиль пользователя.
    /// </summary>
    /// <param name="profile">Профиль пользователя.</param>
    /// <exception cref="InvalidOperationException">Броситься, если профиль пользователя не существует или
    /// обновляемый профиль пользователя дублирует имя существующего.</exception>
    private void Update(UserProfile profile)
    {
        Result<UserProfile> existingProfileResult = GetById(profile.Id);

        if (existingProfileResult.IsFailure)
        {
            throw new InvalidOperationException(existingProfileResult.Error);
        }

        Result<UserProfile> profileWithUpdatedNameResult = GetByName(profile.Name);

        // Keeping its own current name is allowed. Only a different profile holding the name is a
        // conflict.
        if (profileWithUpdatedNameResult.IsSuccess && profileWithUpdatedNameResult.Value.Id != profile.Id)
        {
            throw new InvalidOperationException(
                $"Другой профиль пользователя с именем \"{profile.Name}\" уже существует");
        }

        UserProfile existingProfile = existingProfileResult.Value;

        // The gateway identifies the profile by its stored name, so the old name must be read
        // before the rename.
        _displayOptionsGateway.UpdateUserProfile(existingProfile.Name, profile.Name);
    }

    /// <summary>
    /// Удалить файлы метаданных профиля пользователя.
    /// </summary>
    /// <param name="profile">Профиль пользователя.</param>
    /// <param name="deletedMetaFile">Файл метаданных, который будет удален.</param>
    /// <exception cref="InvalidOperationException">Броситься, если профиль пользователя не существует.</exception>
    private void DeleteMetaFile(UserProfile profile, UserProfileMetaFile deletedMetaFile)
    {
        // The file to delete is matched by Key, not by Id. Its stored Id is taken from the
        // profile's current copy.
        UserProfileMetaFile existingMetaFile = profile.GetMetaFileByKey(deletedMetaFile.Key) ??
            throw new InvalidOperationException(
                $"Файл метаданных с ключом \"{deletedMetaFile.Key}\" " +
                $"для профиля пользователя с идентификатором \"{profile.Id}\" не существует");

        _displayOptionsGateway.DeleteUserProfileMetaFile(existingMetaFile.Id);

        // The in-memory list is rebuilt without that key so it matches the store.
        List<UserProfileMetaFile> metaFiles =
            profile.MetaFiles.Where(mf => mf.Key != deletedMetaFile.Key).ToList();

        profile.SetValueToFieldByPropertyIntEntity(nameof(UserProfile.MetaFiles), metaFiles);
    }

    /// <summary>
    /// Добавить файл метаданных профиля пользователя.
    /// </summary>
    /// <param name="profile">Профиль пользователя.</param>
    /// <param name="metaFile">Файл метаданных, который будет добавлен.</param>
    /// <exception cref="InvalidOperationException">Броситься, если профиль пользователя не существует.</exception>
    private void AddMetaFile(UserProfile profile, UserProfileMetaFile metaFile)
    {
        int id = _displayOptionsGateway.AddMetaFileToUserProfile(
            profile.Id, metaFile.Key, metaFile.Name, metaFile.Content);

        metaFile.SetIntId(id);

        // A new list is built and set through reflection rather than changing the existing one.
        List<UserProfileMetaFile> metaFiles = profile.MetaFiles.Concat([metaFile]).ToList();

        profile.SetValueToFieldByPropertyIntEntity(nameof(UserProfile.MetaFiles), metaFiles);
    }

    /// <summary>
    /// Обновить файл метаданных профиля пользователя.
    /// </summary>
    /// <param name="profile">Профиль пользователя.</param>
    /// <param name="metaFile">Файл метаданных, который будет обновлен.</param>
    /// <exception cref="InvalidOperationException">Броситься, если профиль пользователя не существует.</exception>
    private void UpdateMetaFile(UserProfile profile, UserProfileMetaFile metaFile)
    {
        _displayOptionsGateway.UpdateUserProfileMetaFile(metaFile.Id, metaFile.Name, metaFile.Content);

        // The old entry with the same key is swapped for the updated one, so each key appears at
        // most once and the updated file moves to the end.
        List<UserProfileMetaFile> metaFiles =
            profile.MetaFiles.Where(mf => mf.Key != metaFile.Key).Concat([metaFile]).ToList();

        profile.SetValueToFieldByPropertyIntEntity(nameof(UserProfile.MetaFiles), metaFiles);
    }

    /// <summary>
    /// Удалить профиль пользователя.
    /// </summary>
    /// <param name="profile">Профиль пользователя.</param>
    /// <exception cref="InvalidOperationException">Броситься, если профиль пользователя не существует или
    /// удаляемый профиль является системным</exception>
    public void Delete(UserProfile profile)
    {
        ArgumentNullException.ThrowIfNull(profile, nameof(profile));

        // Existence and the IsSystem flag are read from the stored profile, not from the object
        // that was passed in.
        Result<UserProfile> existingProfileResult = GetById(profile.Id);

        if (existingProfileResult.IsFailure)
        {
            throw new InvalidOperationException(existingProfileResult.Error);
        }

        UserProfile existingProfile = existingProfileResult.Value;

        if (existingProfile.IsSystem)
        {
            throw new InvalidOperationException("Запрещено удалять системные профили");
        }

        // Deletion is by name, like the update.
        _displayOptionsGateway.DeleteUserProfile(existingProfile.Name);

        // An Id of -1 makes a later Save take the Add branch (Id > 0 is false), which registers
        // the profile again under a new id.
        profile.SetIntId(-1);
    }

    /// <summary>
    /// Преобразовать объект доступа к данным в объект сущности.
    /// </summary>
    /// <param name="dao">Объект доступа к данным.</param>
    /// <returns>Прокси объекта сущности.</returns>
    private UserProfile Map(UserProfileDao dao)
    {
        // Built through the private constructor and reflection, so entity rules are bypassed. Only
        // Id, Name and IsSystem are filled from the DAO.
        UserProfile userProfile = EntityReflectionHelper.CreateIntEntity<UserProfile>();
        userProfile.SetIntId(dao.Id);
        userProfile.SetValueToFieldByPropertyIntEntity(nameof(UserProfile.Name), dao.Name);
        userProfile.SetValueToFieldByPropertyIntEntity(nameof(UserProfile.IsSystem), dao.IsSystem);

        // Callers get the proxy, not the bare entity. The reflection helpers unwrap it back to the
        // subject when writing fields.
        return new UserProfileProxy(userProfile, _displayOptionsGateway);
    }
}
