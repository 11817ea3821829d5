using System.Collections.Generic;
using System.Linq;
using Welletec.Plm.AppServer.Contracts.ConfigServer;
using Welletec.Plm.AppServer.WebApi.Controllers.LayoutFiles.DomainModel;
using Welletec.Plm.AppServer.WebApi.Extensions;

namespace Welletec.Plm.AppServer.WebApi.Controllers.LayoutFiles.DataAccess
{
    public class ProfileRepository : BaseRepository
    {
        private readonly IDisplayOptionsContract _displayOptionsSystem;

        public ProfileRepository(IDisplayOptionsContract displayOptionsSystem)
        {
            _displayOptionsSystem = displayOptionsSystem;
        }

        /// <summary>
        /// Создать профиль
        /// </summary>
        /// <param name="profile"></param>
        public void CreateProfile(Profile profile)
        {
            // Creation is keyed by name. The returned identifier is cast to int and written back
            // onto the passed profile.
            var newProfileId = (int)_displayOptionsSystem.NewProfile(profile.Name);
            MapId(profile, newProfileId);
        }

        /// <summary>
        /// Удалить профиль
        /// </summary>
        /// <param name="profile"></param>
        public void DeleteProfile(Profile profile)
        {
            _displayOptionsSystem.DelProfile(profile.Name);
        }

        public void UpdateProfile(Profile profile)
        {
            // The old name is read by id before renaming because the contract renames by name. An
            // unknown id returns null here and fails on the next line.
            var profileOldName = GetProfileById(profile.Id);
            _displayOptionsSystem.UpdateProfile(profileOldName.Name, profile.Name);
        }

        /// <summary>
        /// Получить профиль по идентификатору и префиксу параметра
        /// </summary>
        /// <param name="profileId">Идентификатор профиля</param>
        /// <param name="prefix">Фильтрация файлов по префиксу ключа параметра</param>
        /// <returns>Профиль</returns>
        public Profile GetProfileByIdAndKeyPrefix(int profileId, string prefix)
        {
            // All profiles are loaded and filtered in memory. An unknown id returns null without
            // loading any files.
            var metafile = _displayOptionsSystem.GetProfiles().ReadToEnumerable<DAO.ProfileDAO>()
                .FirstOrDefault(x => x.Id == profileId);
            if (metafile == null)
            {
                return null;
            }

            return MapProfile(metafile, prefix);
        }

        /// <summary>
        /// Получить список всех профилей
        /// </summary>
        /// <returns>Профили</returns>
        public IReadOnlyList<Profile> GetAllProfiles()
        {
            // Each profile triggers its own file query in MapProfile, so cost grows with the
            // number of profiles.
            return _displayOptionsSystem.GetProfiles().ReadToEnumerable<DAO.ProfileDAO>()
                .Select(x => MapProfile(x))
                .ToList();
        }

        /// <summary>
        /// Получить профиль по идентификатору
        /// </summary>
        /// <param name="profileId">Идентификатор профиля</param>
        /// <returns>Профиль</returns>
        public Profile GetProfileById(int profileId)
        {
            var metafile = _displayOptionsSystem.GetProfiles().ReadToEnumerable<DAO.ProfileDAO>()
                .FirstOrDefault(x => x.Id == profileId);
            if (metafile == null)
            {
                return null;
            }


            return MapProfile(metafile);
        }

        /// <summary>
        /// Получить профиль по имени
        /// </summary>
        /// <param name="profileName">Имя профиля</param>
        /// <returns>Профиль</returns>
        public Profile GetProfileByName(string profileName)
        {
            // The first profile with an exactly equal, case-sensitive name wins.
            var metafile = _displayOptionsSystem.GetProfiles().ReadToEnumerable<DAO.ProfileDAO>()
                .FirstOrDefault(x => x.Name == profileName);

            if (metafile == null)
            {
                return null;
            }

            return MapProfile(metafile);
        }

        /// <summary>
        /// Получить усе профили системы по префиксу ключа параметра
        /// </summary>
        /// <param name="prefix">Префикс</param>
        /// <returns>Профили</returns>
        public IReadOnlyList<Profile> GetAllProfilesByKeyPrefix(string prefix)
        {
            return _displayOptionsSystem.GetProfiles().ReadToEnumerable<DAO.ProfileDAO>()
                .Select(x => MapProfile(x, prefix))
                .ToList();
        }

        /// <summary>
        /// Получить файлы профиля по идентификтору и префиксу ключа параметра
        /// </summary>
        /// <param name="profileIds">Идентификторы профилей</param>
        /// <param name="prefix">Префикс</param>
        /// <returns></returns>
        public IReadOnlyList<Profile> GetProfilesByIdsAndKeyPrefix(IEnumerable<int> profileIds, string prefix)
        {
            return _displayOptionsSystem.GetProfiles()
                .ReadToEnumerable<DAO.ProfileDAO>()
                .Where(x => profileIds.Contains(x.Id))
                .Select(x => MapProfile(x, prefix)).ToList();
        }

        /// <summary>
        /// Добавить или обновить файл
        /// </summary>
        /// <param name="profile">Профиль</param>
        /// <param name="layoutFileOrNothing">Добавляемый/Обновляемый файл</param>
        /// <param name="key">Ключ файла</param>
        /// <param name="source">Источник файла</param>
        /// <param name="content">Конент файла</param>
        public void AddOrUpdateLayoutFile(Profile profile, LayoutFile layoutFileOrNothing, string key, string source, byte[] content)
        {
            // A null file means add under the profile id; otherwise the file is updated by its own
            // id and the profile is not used.
            if (layoutFileOrNothing == null)
            {
                // The source name is passed for two parameters of the add call.
                _displayOptionsSystem.AddProfileMetaFile(profile.Id, key, source, source, content);
            }
            else
            {
                _displayOptionsSystem.UpdateProfileMetaFile(layoutFileOrNothing.Id, key, source, content);
            }
        }

        /// <summary>
        /// Удалить файл из БД 
        /// </summary>
        /// <param name="metaFileId">Идентификатор файла</param>
        public void DeleteLayoutFile(int metaFileId)
        {
            _displayOptionsSystem.DeleteProfileMetaFile(metaFileId);
        }

        /// <summary>
        /// Получить контент файла
        /// </summary>
        /// <param name="layoutFileId">Идентификтор файла</param>
        /// <returns>Контент файла</returns>
        public byte[] GetLayoutFileContent(int layoutFileId)
        {
            return _displayOptionsSystem.GetProfileMetaFileContent(layoutFileId);
        }

        /// <summary>
        /// Получить контент файла
        /// </summary>
        /// <param name="layoutFile">Файл</param>
        /// <returns>Контент файла</returns>
        public byte[] GetLayoutFileContent(LayoutFile layoutFile)
        {
            return GetLayoutFileContent(layoutFile.Id);
        }

        /// <summary>
        /// Маппинг идентификатора
        /// </summary>
        /// <param name="profile"></param>
        /// <param name="id"></param>
        /// <exception cref="NullReferenceException"></exception>
        private void MapId(Profile profile, int id)
        {
            // Id is set through reflection, so this works whatever the accessibility of its
            // setter.
            var idProperty = profile.GetType().GetProperty(nameof(profile.Id))
                             ?? throw new NullReferenceException($"Свойство {nameof(profile.Id)} не существует в {nameof(Profile)}");
            idProperty.SetValue(profile, id);
        }

        /// <summary>
        /// Маппинг DAO в доменный объект Profile
        /// </summary>
        /// <param name="profileDAO"></param>
        /// <param name="keyPrefix">Согласно техзаданию AssE-303, фильтрация должна производиться только для файлов компоновки. Если другие файлы, не фильтруемся.</param>
        private Profile MapProfile(DAO.ProfileDAO profileDAO, string? keyPrefix = null)
        {
            // The DAO always has a parameterless constructor, so the result is non-null here.
            var profile = MapEntity<Profile>(profileDAO)!;
            //запрашиваем файлы профиля
            var layoutFiles = _displayOptionsSystem.GetProfileMetaFiles(profile.Id)
                .ReadToEnumerable<DAO.LayoutFileDAO>()
                .Where(x => keyPrefix == null || x.Key.ToUpper().Contains("WebClient.Layout".ToUpper()))
                .Select(x => MapEntity<LayoutFile>(x)!).ToList();

            // Files are attached after the profile's own columns are mapped, because the query
            // needs the mapped Id.
            profile.AddLayoutFiles(layoutFiles);

            return profile;
        }
    }
}
