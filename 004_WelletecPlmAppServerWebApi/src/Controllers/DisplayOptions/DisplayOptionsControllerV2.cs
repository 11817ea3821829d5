using Welletec.Plm.AppServer.Contracts.ConfigServer;
using Welletec.Plm.AppServer.WebApi.Attributes;
using Welletec.Plm.AppServer.WebApi.Controllers.DisplayOptions.Logic.Profiles;
using Welletec.Plm.AppServer.WebApi.Controllers.DisplayOptions.Logic.SortRules;
using Welletec.Plm.AppServer.WebApi.Controllers.DisplayOptions.Logic.Users;
using Welletec.Plm.AppServer.WebApi.DTO.DisplayOptions;
using Welletec.Plm.AppServer.WebApi.Entities;
using Welletec.Plm.AppServer.WebApi.Enums;
using Welletec.Plm.AppServer.WebApi.Extensions;
using Welletec.Plm.AppServer.WebApi.Utilities;
using Welletec.Plm.Common;
using Asp.Versioning;
using CSharpFunctionalExtensions;
using Microsoft.AspNetCore.Http;
using Microsoft.AspNetCore.Mvc;

namespace Welletec.Plm.AppServer.WebApi.Controllers.DisplayOptions;

/// <summary>
/// Endpoints without MapToApiVersion serve all four versions, 2.0 to 5.0. Endpoints mapped to 4.0
/// and 5.0 do not exist under 2.0 or 3.0. The profile and current-user repositories are passed to
/// the base controller, and _userProfileRepository used here comes from it.
/// </summary>
[Tags("DisplayOptions")]
[Route("api/v{version:apiVersion}/DisplayOptions")]
[ApiVersion("2.0")]
[ApiVersion("3.0")]
[ApiVersion("4.0")]
[ApiVersion("5.0")]
public sealed class DisplayOptionsControllerV2 : DisplayOptionsControllerV1
{
	private readonly SortRuleRepository _sortRuleRepository;
	private readonly IDisplayOptionsContract _displayOptionsSystem;

	public DisplayOptionsControllerV2(SortRuleRepository sortRuleRepository,
		CurrentUserRepository currentUserRepository,
		UserProfileRepository userProfileRepository,
		IDisplayOptionsContract displayOptionsSystem) :
		base(currentUserRepository, userProfileRepository)
	{
		// Missing dependencies fail when the controller is built, not on the first request that
		// uses them.
		_sortRuleRepository = sortRuleRepository ?? throw new ArgumentNullException(nameof(sortRuleRepository));
		_displayOptionsSystem = displayOptionsSystem ?? throw new ArgumentNullException(nameof(displayOptionsSystem));
	}


	/// <summary>
	/// Регистрация профиля
	/// </summary>
	/// <param name="item">Профиль</param>
	/// <returns>Идентификатор</returns>
	/// <response code="200">Возвращает идентификатор профиля</response>
	[TestCoverage(new[] { "2.0", "3.0", "4.0" })]
	[ProducesResponseType(typeof(int), StatusCodes.Status200OK)]
	[ProducesResponseType(typeof(string), StatusCodes.Status400BadRequest)]
	[ProducesResponseType(typeof(string), StatusCodes.Status409Conflict)]
	[HttpPost("profiles/register")]
	public ActionResult<int> RegisterProfile(RegisterProfileDto item)
	{
		// Валидировать имя профиля
		var userProfileNameResult = UserProfileName.Create(item.Name);
		// The name is validated before any repository call, so an invalid name returns 400 without
		// a lookup.
		if (userProfileNameResult.IsFailure)
			return BadRequest(userProfileNameResult.Error);

		// Профиль существует - ошибка
		if (_userProfileRepository.GetByName(item.Name).IsSuccess)
			return Conflict($"Профиль с именем \"{item.Name}\" уже существует");

		var profile = new UserProfile(userProfileNameResult.Value);
		// profile.Id is read only after Save, so any id the repository assigns on saving is the
		// one the client receives.
		_userProfileRepository.Save(profile);

		return Ok(profile.Id);
	}


	/// <summary>
	/// Удаление профиля
	/// </summary>
	/// <param name="id">Идентификатор профиля</param>
	/// <response code="200">Успешная операция</response>
	[TestCoverage(new[] { "2.0", "3.0", "4.0" })]
	[ProducesResponseType(typeof(string), StatusCodes.Status404NotFound)]
	[ProducesResponseType(typeof(string), StatusCodes.Status409Conflict)]
	[HttpDelete("profiles/{id:int}/delete")]
	public IActionResult DeleteProfile(int id)
	{
		var profileResult = _userProfileRepository.GetById(id);
		if (profileResult.IsFailure)
			return NotFound(profileResult.Error);

		// System profiles are never deleted. An unknown id returns 404 before this 409 check.
		if (profileResult.Value.IsSystem)
			return Conflict("Запрещено удалять системные профили");

		_userProfileRepository.Delete(profileResult.Value);

		return Ok();
	}


	/// <summary>
	/// Обновляет данные профиля (например, имя)
	/// </summary>
	/// <param name="id">Идентификатор профиля</param>
	/// <param name="item">Данные профиля</param>
	[TestCoverage(new[] { "2.0", "3.0", "4.0" })]
	[ProducesResponseType(typeof(string), StatusCodes.Status400BadRequest)]
	[ProducesResponseType(typeof(string), StatusCodes.Status404NotFound)]
	[ProducesResponseType(typeof(string), StatusCodes.Status409Conflict)]
	[HttpPut("profiles/{id:int}/update-data")]
	public IActionResult UpdateProfileData(int id, UpdateProfileDataDto item)
	{
		// Валидировать имя профиля
		var userProfileNameResult = UserProfileName.Create(item.NewName);
		// The name is validated before the lookup, so an invalid name returns 400 even for an
		// unknown id.
		if (userProfileNameResult.IsFailure)
			return BadRequest(userProfileNameResult.Error);

		// Получить профиль
		var profileResult = _userProfileRepository.GetById(id);
		if (profileResult.IsFailure)
			return NotFound(profileResult.Error);

		var profile = profileResult.Value;

		// Профиль системный - ошибка
		if (profile.IsSystem)
			return Conflict("Запрещено обновлять данные системных профилей");

		// Профиль с таким именем существует - ошибка
		var existingProfileResult = _userProfileRepository.GetByName(userProfileNameResult.Value);
		// The match on this profile's own Id is excluded, so saving a profile under its current
		// name succeeds instead of returning 409.
		if (existingProfileResult.IsSuccess && existingProfileResult.Value.Id != id)
			return Conflict($"Профиль с именем \"{userProfileNameResult.Value.Value}\" уже существует");

		// Обновить данные профиля
		profile.Name = userProfileNameResult.Value;
		_userProfileRepository.Save(profile);

		return Ok();
	}


	/// <summary>
	/// Создает копию указанного профиля
	/// </summary>
	/// <param name="id">Идентификатор копируемого профиля</param>
	/// <param name="item">Данные нового профиля</param>
	/// <returns>Идентификатор созданного профиля</returns>
	/// <response code="200">Возвращает идентификатор созданного профиля</response>
	[TestCoverage(new[] { "4.0" })]
	[MapToApiVersion("4.0")]
	[MapToApiVersion("5.0")]
	[ProducesResponseType(typeof(int), StatusCodes.Status200OK)]
	[ProducesResponseType(typeof(string), StatusCodes.Status400BadRequest)]
	[ProducesResponseType(typeof(string), StatusCodes.Status404NotFound)]
	[ProducesResponseType(typeof(string), StatusCodes.Status409Conflict)]
	[HttpPost("profiles/{id:int}/copy")]
	public ActionResult<int> CopyProfile(int id, CopyProfileDto item)
	{
		// Валидировать имя копии профиля
		var copyProfileNameResult = UserProfileName.Create(item.CopyName);
		if (copyProfileNameResult.IsFailure)
			return BadRequest(copyProfileNameResult.Error);
		var copyProfileName = copyProfileNameResult.Value;

		// Получить копируемый профиль
		var profileResult = _userProfileRepository.GetById(id);
		if (profileResult.IsFailure)
			return NotFound(profileResult.Error);

		// System profiles cannot be copied. The name check that follows has no Id exclusion,
		// because the copy is a new profile.
		var profile = profileResult.Value;

		// Профиль системный - ошибка
		if (profile.IsSystem)
			return Conflict("Запрещено копировать системные профили");

		// Профиль с таким именем существует - ошибка
		if (_userProfileRepository.GetByName(copyProfileName).IsSuccess)
			return Conflict($"Профиль с именем \"{copyProfileName}\" уже существует");

		// The copy takes the validated name, not the raw CopyName string.
		var newProfile = profile.Copy(copyProfileName);
		_userProfileRepository.Save(newProfile);

		return Ok(newProfile.Id);
	}


	/// <summary>
	/// Получить список профилей
	/// </summary>
	/// <returns>Список профилей</returns>
	/// <response code="200">Возвращает список профилей</response>
	[TestCoverage(new[] { "2.0", "3.0", "4.0" })]
	[ProducesResponseType(typeof(IEnumerable<ProfileDto>), StatusCodes.Status200OK)]
	[HttpGet("profiles")]
	public ActionResult<IEnumerable<ProfileDto>> GetProfiles()
	{
		var profileDtos = _userProfileRepository
			.GetAll()
			.Select(p => p.ConvertToDto())
			.ToList();

		return Ok(profileDtos);
	}

	/// <summary>
	/// Получить экземпляр профиля
	/// </summary>
	/// <param name="id">Идентификатор профиля</param>
	/// <returns>Экземпляр профиля</returns>
	/// <response code="200">Возвращает экземпляр профиля</response>
	[TestCoverage(new[] { "2.0", "3.0", "4.0" })]
	[ProducesResponseType(typeof(ProfileDto), StatusCodes.Status200OK)]
	[ProducesResponseType(typeof(string), StatusCodes.Status404NotFound)]
	[HttpGet("profiles/{id:int}")]
	public ActionResult<ProfileDto> GetProfile(int id)
	{
		var profileResult = _userProfileRepository.GetById(id);
		if (profileResult.IsFailure)
			return NotFound(profileResult.Error);

		var profile = profileResult.Value;
		var profileDto = profile.ConvertToDto();

		return Ok(profileDto);
	}


	/// <summary>
	/// Опубликовать (создать) файл метаданных внутри профиля пользователя
	/// </summary>
	/// <param name="id">Идентификатор профиля</param>
	/// <param name="item">Архивированное представление файла метаданных</param>
	/// <returns>Идентификатор файла метаданных</returns>
	/// <response code="200">Возвращает идентификатор файла метаданных</response>
	[TestCoverage(new[] { "4.0" })]
	[MapToApiVersion("4.0")]
	[MapToApiVersion("5.0")]
	[ProducesResponseType<int>(StatusCodes.Status200OK)]
	[ProducesResponseType<string>(StatusCodes.Status404NotFound)]
	[ProducesResponseType<string>(StatusCodes.Status409Conflict)]
	[HttpPost("profiles/{id:int}/meta-files/by-file")]
	public async Task<ActionResult<int>> PublishMetaFileToProfileByFile(int id, [FromForm] PublishMetaFileToProfileByFileDto item)
	{
		// Получить профиль
		var profileResult = _userProfileRepository.GetById(id);
		if (profileResult.IsFailure)
			return NotFound(profileResult.Error);

		var profile = profileResult.Value;

		// Проверить наличие метафайла
		if(profile.GetNonSystemMetaFileByKey(item.MetaFileKey) != null)
			return Conflict($"Файл метаданных с ключом \"{item.MetaFileKey}\" для профиля пользователя с идентификатором \"{id}\" уже существует");


		// A null, empty or whitespace MetaFileName falls back to the uploaded file's name.
		// Example: MetaFileName "  " with upload "a.xml" stores the name "a.xml".
		var metaFileName = string.IsNullOrWhiteSpace(item.MetaFileName)
			? item.Content.FileName
			: item.MetaFileName;

		var formFile = item.Content;
		// Content is set from the result of UnpackToBytesAsync, not from the form file as sent.
		var metaFileFileByts = await FormFileFactory.UnpackToBytesAsync(formFile);
		var metaFile =
			new UserProfileMetaFile(item.MetaFileKey, metaFileName)
			{
				Content = metaFileFileByts,
			};

		// Добавить файл метаданных в профиль
		profile.AddMetaFile(metaFile);

		// Сохранить профиль
		_userProfileRepository.Save(profile);


		// metaFile.Id is read after Save, as with profile ids.
		return Ok(metaFile.Id);
	}


	/// <summary>
	/// Опубликовать (создать) файл метаданных внутри профиля пользователя
	/// </summary>
	/// <param name="id">Идентификатор профиля</param>
	/// <param name="item">Представление файла метаданных</param>
	/// <returns>Идентификатор файла метаданных</returns>
	/// <response code="200">Возвращает идентификатор файла метаданных</response>
	[TestCoverage(new[] { "4.0" })]
	[MapToApiVersion("4.0")]
	[MapToApiVersion("5.0")]
	[ProducesResponseType<int>(StatusCodes.Status200OK)]
	[ProducesResponseType<string>(StatusCodes.Status404NotFound)]
	[ProducesResponseType<string>(StatusCodes.Status409Conflict)]
	[HttpPost("profiles/{id:int}/meta-files/by-content")]
	public ActionResult<int> PublishMetaFileToProfileByContent(int id, PublishMetaFileToProfileByContentDto item)
	{
		// Получить профиль
		var profileResult = _userProfileRepository.GetById(id);
		if (profileResult.IsFailure)
			return NotFound(profileResult.Error);

		var profile = profileResult.Value;

		// Проверить наличие метафайла
		if (profile.GetNonSystemMetaFileByKey(item.MetaFileKey) != null)
			return Conflict($"Файл метаданных с ключом \"{item.MetaFileKey}\" для профиля пользователя с идентификатором \"{id}\" уже существует");


		var metaFile =
			new UserProfileMetaFile(item.MetaFileKey, item.MetaFileName);
		// Content arrives in the body and is stored through SetContent. The name is taken as sent,
		// with no fallback to a file name.
		metaFile.SetContent(item.Content);

		// Добавить файл метаданных в профиль
		profile.AddMetaFile(metaFile);

		// Сохранить профиль
		_userProfileRepository.Save(profile);


		return Ok(metaFile.Id);
	}


	/// <summary>
	/// Обновить файл метаданных внутри профиля пользователя
	/// </summary>
	/// <param name="id">Идентификатор файла метаданных</param>
	/// <param name="item">Архивированное представление файла метаданных</param>
	/// <response code="200">Успешная операция</response>
	[TestCoverage(new[] { "4.0" })]
	[MapToApiVersion("4.0")]
	[MapToApiVersion("5.0")]
	[ProducesResponseType<string>(StatusCodes.Status404NotFound)]
	[HttpPut("profiles/meta-files/{id:int}/by-file")]
	public async Task<IActionResult> UpdateMetaFileFromProfileByFile(int id, [FromForm] UpdateMetaFileFromProfileByFileDto item)
	{
		var profileMetaFileResult = _userProfileRepository.GetMetaFileById(id);
		if (profileMetaFileResult.IsFailure)
			return NotFound(profileMetaFileResult.Error);

		(UserProfile profile, UserProfileMetaFile profileMetaFile) = profileMetaFileResult.Value;

		// Обновляем данные метафайла

		// Имя
		var metaFileName = string.IsNullOrWhiteSpace(item.MetaFileName)
			? item.Content.FileName
			: item.MetaFileName;
		// The same blank-name fallback to the uploaded file's name applies as when publishing.
		profileMetaFile.Name = metaFileName;

		// Контент
		var formFile = item.Content;
		// As when publishing, the upload is stored as the bytes returned by UnpackToBytesAsync.
		var metaFileFileByts = await FormFileFactory.UnpackToBytesAsync(formFile);
		profileMetaFile.Content = metaFileFileByts;

		// Обновить метафайл в профиле
		profile.AddMetaFile(profileMetaFile);

		// Сохраняем профиль
		_userProfileRepository.Save(profile);

		return Ok();
	}


	/// <summary>
	/// Обновить файл метаданных внутри профиля пользователя
	/// </summary>
	/// <param name="id">Идентификатор файла метаданных</param>
	/// <param name="item">Представление файла метаданных</param>
	/// <response code="200">Успешная операция</response>
	[TestCoverage(new[] { "4.0" })]
	[MapToApiVersion("4.0")]
	[MapToApiVersion("5.0")]
	[ProducesResponseType<string>(StatusCodes.Status404NotFound)]
	[HttpPut("profiles/meta-files/{id:int}/by-content")]
	public IActionResult UpdateMetaFileFromProfileByContent(int id, UpdateMetaFileFromProfileByContentDto item)
	{
		var profileMetaFileResult = _userProfileRepository.GetMetaFileById(id);
		if (profileMetaFileResult.IsFailure)
			return NotFound(profileMetaFileResult.Error);

		// Обновляем данные метафайла
		(UserProfile profile, UserProfileMetaFile profileMetaFile) = profileMetaFileResult.Value;

		// Имя
		profileMetaFile.Name = item.MetaFileName;

		// Контент
		profileMetaFile.SetContent(item.Content);

		// Обновить метафайл в профиле
		profile.AddMetaFile(profileMetaFile);

		// Сохраняем профиль
		_userProfileRepository.Save(profile);

		return Ok();
	}


	/// <summary>
	/// Удалить файл метаданных внутри профиля пользователя
	/// </summary>
	/// <param name="id">Идентификатор файла метаданных</param>
	/// <response code="200">Успешная операция</response>
	[TestCoverage(new[] { "4.0" })]
	[MapToApiVersion("4.0")]
	[MapToApiVersion("5.0")]
	[ProducesResponseType<string>(StatusCodes.Status404NotFound)]
	[HttpDelete("profiles/meta-files/{id:int}")]
	public IActionResult DeleteMetaFileFromProfile(int id)
	{
		var profileMetaFileResult = _userProfileRepository.GetMetaFileById(id);
		if (profileMetaFileResult.IsFailure)
			return NotFound(profileMetaFileResult.Error);

		(UserProfile profile, UserProfileMetaFile profileMetaFile) = profileMetaFileResult.Value;

		// Удалить файл метаданных из профиля
		profile.DeleteMetaFile(profileMetaFile);

		// Сохранить профиль
		_userProfileRepository.Save(profile);

		return Ok();
	}


	/// <summary>
	/// Сброс всех файлов метаданных внутри профиля пользователя
	/// </summary>
	/// <param name="id">Идентификатор профиля</param>
	/// <response code="200">Успешная операция</response>
	[TestCoverage(new[] { "4.0" })]
	[MapToApiVersion("4.0")]
	[MapToApiVersion("5.0")]
	[ProducesResponseType<string>(StatusCodes.Status404NotFound)]
	[HttpPut("profiles/{id:int}/meta-files/reset")]
	public IActionResult ResetProfileMetaFiles(int id)
	{
		// The profile is looked up only to return 404 for an unknown id. The reset itself goes
		// through the contract with that id.
		var profileResult = _userProfileRepository.GetById(id);
		if (profileResult.IsFailure)
			return NotFound(profileResult.Error);

		// Вызываем функцию сброса
		_displayOptionsSystem.ResetProfileMetaFiles(id);

		return Ok();
	}


	/// <summary>
	/// Сброс одного файла метаданных внутри профиля пользователя
	/// </summary>
	/// <param name="id">Идентификатор файла метаданных</param>
	/// <response code="200">Успешная операция</response>
	[TestCoverage(new[] { "4.0" })]
	[MapToApiVersion("4.0")]
	[MapToApiVersion("5.0")]
	[ProducesResponseType<string>(StatusCodes.Status404NotFound)]
	[HttpPut("profiles/meta-files/{id:int}/reset")]
	public IActionResult ResetProfileMetaFile(int id)
	{
		var profileMetaFileResult = _userProfileRepository.GetMetaFileById(id);
		if (profileMetaFileResult.IsFailure)
			return NotFound(profileMetaFileResult.Error);

		// The reset contract needs the owning profile's id as well as the meta file id. The
		// profile id comes from the meta file lookup.
		var profileId = profileMetaFileResult.Value.Profile.Id;

		// Вызываем функцию сброса
		_displayOptionsSystem.ResetProfileMetaFile(profileId, id);

		return Ok();
	}


	/// <summary>
	/// Возвращает все файлы метаданных внутри профиля пользователя
	/// </summary>
	/// <param name="id">Идентификатор профиля</param>
	/// <returns>Архивированные представления файлов метаданных</returns>
	/// <response code="200">Возвращает архивированные представления файлов метаданных</response>
	[TestCoverage(new[] { "4.0" })]
	[MapToApiVersion("4.0")]
	[MapToApiVersion("5.0")]
	[ProducesResponseType<IEnumerable<UserProfileMetaFileDto>>(StatusCodes.Status200OK)]
	[ProducesResponseType<string>(StatusCodes.Status404NotFound)]
	[HttpGet("profiles/{id:int}/meta-files")]
	public ActionResult<IEnumerable<UserProfileMetaFileDto>> GetProfileMetaFiles(int id)
	{
		// Получить профиль
		var profileResult = _userProfileRepository.GetById(id);
		if (profileResult.IsFailure)
			return NotFound(profileResult.Error);

		// All of the profile's MetaFiles are returned, without the non-system filter used by the
		// publish checks.
		var profile = profileResult.Value;

		// Вернем все файлы метаданных из указанного профиля
		var profileMetaFileDtos =
			profile
				.MetaFiles
				.Select(mf => mf.ConvertToDto())
				.ToList();

		return Ok(profileMetaFileDtos);
	}


	/// <summary>
	/// Возвращает представление файла метаданных внутри профиля пользователя
	/// </summary>
	/// <param name="id">Идентификатор файла метаданных</param>
	/// <returns>Архивированное представление файла метаданных</returns>
	/// <response code="200">Возвращает архивированное представление файла метаданных</response>
	[TestCoverage(new[] { "4.0" })]
	[MapToApiVersion("4.0")]
	[MapToApiVersion("5.0")]
	[ProducesResponseType<UserProfileMetaFileDto>(StatusCodes.Status200OK)]
	[ProducesResponseType<string>(StatusCodes.Status404NotFound)]
	[HttpGet("profiles/meta-files/{id:int}")]
	public ActionResult<UserProfileMetaFileDto> GetProfileMetaFileBy(int id)
	{
		var profileMetaFileResult = _userProfileRepository.GetMetaFileById(id);
		if (profileMetaFileResult.IsFailure)
			return NotFound(profileMetaFileResult.Error);

		// Вернем файл метаданных
		var profileMetaFileDto =
			profileMetaFileResult.Value.ProfileMetaFile.ConvertToDto();

		return Ok(profileMetaFileDto);
	}

	/// <summary>
	/// Возвращает архивированное представление файла метаданных внутри профиля пользователя
	/// </summary>
	/// <param name="profileId">Идентификатор профиля</param>
	/// <param name="key">Ключ файла метаданных</param>
	/// <returns>Архивированное представление файла метаданных</returns>
	/// <response code="200">Возвращает архивированное представление файла метаданных</response>
	[TestCoverage(new[] { "4.0" })]
	[MapToApiVersion("4.0")]
	[MapToApiVersion("5.0")]
	[ProducesResponseType<UserProfileMetaFileDto>(StatusCodes.Status200OK)]
	[ProducesResponseType<string>(StatusCodes.Status404NotFound)]
	[HttpGet("profiles/{profileId:int}/meta-files/{key}")]
	public ActionResult<UserProfileMetaFileDto> GetProfileMetaFileBy(
		int profileId,
		[FromRoute] string key)
	{
		// This overload shares its name with the id-based action. The routes differ in shape: a
		// meta file id there, a profile id plus a key here.
		var profileResult = _userProfileRepository.GetById(profileId);
		if (profileResult.IsFailure)
			return NotFound(profileResult.Error);

		var profile = profileResult.Value;

		// Найдем файл метаданных по ключу в указанном профиле
		var metaFile = profile.GetMetaFileByKey(key);

		if (metaFile == null)
			return NotFound($"Файл метаданных с ключом \"{key}\" для профиля пользователя с идентификатором \"{profileId}\" не существует");

		var profileMetaFileDto = metaFile.ConvertToDto();

		return Ok(profileMetaFileDto);
	}


	/// <summary>
	/// Возвращает содержимое файла метаданных
	/// </summary>
	/// <param name="id">Идентификатор файла метаданных</param>
	/// <returns>Содержимое файла метаданных</returns>
	/// <response code="200">Возвращает содержимое файла метаданных</response>
	[TestCoverage(new[] { "4.0" })]
	[MapToApiVersion("4.0")]
	[MapToApiVersion("5.0")]
	[ProducesResponseType<UserProfileMetaFileContentDto>(StatusCodes.Status200OK)]
	[ProducesResponseType<string>(StatusCodes.Status404NotFound)]
	[HttpGet("profiles/meta-files/{id:int}/content")]
	public ActionResult<UserProfileMetaFileContentDto> GetProfileMetaFileContent(int id, bool tryConvertToJson = true)
	{
		// tryConvertToJson binds from the query string and defaults to true.
		var profileMetaFileResult = _userProfileRepository.GetMetaFileById(id);
		if (profileMetaFileResult.IsFailure)
			return NotFound(profileMetaFileResult.Error);

		var profileMetaFileDto =
			ConvertProfileMetaFileContent(profileMetaFileResult.Value.ProfileMetaFile, tryConvertToJson);

		return Ok(profileMetaFileDto);
	}

	/// <summary>
	/// When tryConvertToJson is set, JSON is tried first. IsConvertToJson tells the client which
	/// form Content holds.
	/// </summary>
	private static UserProfileMetaFileContentDto ConvertProfileMetaFileContent(UserProfileMetaFile metaFile, bool tryConvertToJson)
	{
		if (tryConvertToJson)
		{
			// Calls the base class's three-argument overload through its class name.
			var contentAsJsonResult = DisplayOptionsControllerV1.ConvertProfileMetaFileContent(metaFile, FormatEnum.Json, true);
			if (contentAsJsonResult.IsSuccess)
				return new UserProfileMetaFileContentDto { Content = contentAsJsonResult.Value, IsConvertToJson = true };
		}

		// Ошибку путания форматов json и текстового пропускаем - возьмем текст без возможности конвертации в json

		var plainTextContent = DisplayOptionsControllerV1.ConvertProfileMetaFileContent(metaFile, FormatEnum.PlainText, false).Value;
		return new UserProfileMetaFileContentDto { Content = plainTextContent, IsConvertToJson = false };
	}


	/// <summary>
	/// Возвращает файл метаданных как файл
	/// </summary>
	/// <param name="id">Идентификатор файла метаданных</param>
	/// <returns>Файл метаданных</returns>
	/// <response code="200">Возвращает файл метаданных</response>
	[TestCoverage(new[] { "4.0" })]
	[MapToApiVersion("4.0")]
	[MapToApiVersion("5.0")]
	[ProducesResponseType<FileStreamResult>(StatusCodes.Status200OK)]
	[ProducesResponseType<string>(StatusCodes.Status404NotFound)]
	[HttpGet("profiles/meta-files/{id:int}/content/as-file")]
	public IActionResult GetProfileMetaFileContentAsFile(int id)
	{
		var profileMetaFileResult = _userProfileRepository.GetMetaFileById(id);
		if (profileMetaFileResult.IsFailure)
			return NotFound(profileMetaFileResult.Error);

		var metaFile = profileMetaFileResult.Value.ProfileMetaFile;

		// FileStreamResult disposes the stream once the response is written. FileDownloadName
		// sends the content as an attachment under the stored meta file name.
		var fileStream = new MemoryStream(metaFile.Content);
		var fileName = metaFile.Name;
		var fileStreamResult = new FileStreamResult(fileStream, "application/octet-stream")
		{
			FileDownloadName = fileName
		};

		return fileStreamResult;
	}




	/// <summary>
	/// Возвращает пользователей профиля
	/// </summary>
	/// <param name="id">Идентификатор профиля</param>
	/// <returns>Список пользователей</returns>
	/// <response code="200">Возвращает список пользователей</response>
	[MapToApiVersion("4.0")]
	[MapToApiVersion("5.0")]
	[ProducesResponseType<IEnumerable<GetProfileUsersOutputDto>>(StatusCodes.Status200OK)]
	[ProducesResponseType<string>(StatusCodes.Status404NotFound)]
	[HttpGet("profiles/{id:int}/users")]
	public ActionResult<IEnumerable<GetProfileUsersOutputDto>> GetProfileUsers(int id)
	{
		// Existence is checked first, so an unknown id returns 404 before the contract is called.
		var profileResult = _userProfileRepository.GetById(id);
		if (profileResult.IsFailure)
			return NotFound(profileResult.Error);

		var getProfileUsersOutputDtos = _displayOptionsSystem
			.GetProfileUsers(id)
			.ReadToEnumerable<GetProfileUsersOutputDto>()
			.ToList();

		return Ok(getProfileUsersOutputDtos);
	}


	/// <summary>
	/// Получить список правил сортировки
	/// </summary>
	/// <returns>Возвращает список правил сортировки</returns>
	/// <param name="sortTypeIndex">Индекс типа объектов для сортировки</param>
	/// <response code="200">Возвращает список правил сортировки</response>
	/// <response code="422">Недопустимый индекс типа объектов для сортировки</response>
	[MapToApiVersion("4.0")]
	[MapToApiVersion("5.0")]
	[ProducesResponseType<IEnumerable<SortRuleShortDto>>(StatusCodes.Status200OK)]
	[ProducesResponseType<string>(StatusCodes.Status422UnprocessableEntity)]
	[HttpGet("sort-rules")]
	public ActionResult<IEnumerable<SortRuleShortDto>> GetSortRules(
		SortTypeIndexes? sortTypeIndex = null)
	{
		if (sortTypeIndex.HasValue)
		{
			// Model binding can turn a number outside the enum into a SortTypeIndexes value.
			// CheckEnum rejects such values with 422 before they reach the repository. A null
			// index skips this check.
			var checkSortTypeIndexResult = EnumValidator.CheckEnum(sortTypeIndex.Value);

			if (checkSortTypeIndexResult.IsFailure)
				return UnprocessableEntity(checkSortTypeIndexResult.Error);
		}

		// A null sortTypeIndex is passed through to the repository unchanged.
		var sortRules = _sortRuleRepository.GetSortRules(sortTypeIndex);

		var sortRuleDtos =
			sortRules
				.Select(sr => sr.ConvertToShortDto())
				.ToList();

		return Ok(sortRuleDtos);
	}

	/// <summary>
	/// Получить правило сортировки по идентификатору
	/// </summary>
	/// <param name="id">Идентификатор</param>
	/// <returns>Возвращает правило сортировки</returns>
	/// <response code="200">Возвращает правило сортировки</response>
	/// <response code="404">Правило не найдено</response>
	[MapToApiVersion("4.0")]
	[MapToApiVersion("5.0")]
	[ProducesResponseType<SortRuleDto>(StatusCodes.Status200OK)]
	[ProducesResponseType<string>(StatusCodes.Status404NotFound)]
	[HttpGet("sort-rules/{id:int}")]
	public ActionResult<SortRuleDto> GetSortRuleById(
		int id)
	{
		var sortRuleResult = _sortRuleRepository.GetById(id);
		if (sortRuleResult.IsFailure)
			return NotFound(sortRuleResult.Error);

		var sortRuleDto = sortRuleResult.Value.ConvertToDto();

		return Ok(sortRuleDto);
	}


	/// <summary>
	/// Получить правило сортировки по ключу
	/// </summary>
	/// <returns>Возвращает правило сортировки</returns>
	/// <response code="200">Возвращает правило сортировки</response>
	/// <response code="404">Правило не найдено</response>
	[MapToApiVersion("4.0")]
	[MapToApiVersion("5.0")]
	[ProducesResponseType<SortRuleDto>(StatusCodes.Status200OK)]
	[ProducesResponseType<string>(StatusCodes.Status404NotFound)]
	[ProducesResponseType<string>(StatusCodes.Status422UnprocessableEntity)]
	[HttpGet("sort-rules/by-key")]
	public ActionResult<SortRuleDto> GetSortRuleByKey(
		string profileName,
		string typeName,
		string? linkTypeName,
		SortTypeIndexes sortTypeIndex)
	{
		// Валидация параметров
		var checkEnumResult = EnumValidator.CheckEnum(sortTypeIndex);

		if (checkEnumResult.IsFailure)
			return UnprocessableEntity(checkEnumResult.Error);

		// The key is the profile name, the type name, an optional link type name and the sort type
		// index. The same four fields identify a rule for the by-key get, create and delete.
		var sortRuleUniqueId = new SortRuleUniqueId(
			profileName,
			typeName,
			linkTypeName,
			sortTypeIndex);

		var sortRuleResult = _sortRuleRepository.GetByKey(sortRuleUniqueId);
		if (sortRuleResult.IsFailure)
			return NotFound(sortRuleResult.Error);

		var sortRuleDto = sortRuleResult.Value.ConvertToDto();

		return Ok(sortRuleDto);
	}


	/// <summary>
	/// Создать правило сортировки по ключу
	/// </summary>
	/// <param name="item">Параметры создания правила</param>
	/// <returns>Идентификатор созданного правила сортировки</returns>
	/// <response code="200">Возвращает идентификатор созданного правила сортировки</response>
	/// <response code="404">Не найдено копируемое правило сортировки</response>
	/// <response code="409">Конфликт создания (если нарушены правила)</response>
	[MapToApiVersion("4.0")]
	[MapToApiVersion("5.0")]
	[ProducesResponseType<int>(StatusCodes.Status200OK)]
	[ProducesResponseType<string>(StatusCodes.Status404NotFound)]
	[ProducesResponseType<string>(StatusCodes.Status409Conflict)]
	[ProducesResponseType<string>(StatusCodes.Status422UnprocessableEntity)]
	[HttpPost("sort-rules/by-key")]
	public ActionResult<int> CreateSortRuleByKey(
		CreateSortRuleByKeyDto item)
	{
		// Валидация параметров
		var checkEnumResult = EnumValidator.CheckEnum(item.SortTypeIndex);

		if (checkEnumResult.IsFailure)
			return UnprocessableEntity(checkEnumResult.Error);

		var sortRuleUniqueId = new SortRuleUniqueId(
			item.ProfileName,
			item.TypeName,
			item.LinkTypeName,
			item.SortTypeIndex);

		// Проверяем возможность создания сортировки
		var (resultHttpStatus, canCreateResult) = _sortRuleRepository.CanCreate(sortRuleUniqueId, item.CopyFromSortRuleId);
		if (canCreateResult.IsFailure)
			return StatusCode(resultHttpStatus, canCreateResult.Error);

		// Создаем сортировку
		var newSortRule = _sortRuleRepository.Create(
			sortRuleUniqueId,
			item.CopyFromSortRuleId);

		return Ok(newSortRule.Id);
	}


	/// <summary>
	/// Удалить правило сортировки по ключу
	/// </summary>
	/// <param name="item">Параметры удаления</param>
	/// <response code="200">Успешная операция</response>
	/// <response code="404">Правило сортировки не найдено</response>
	/// <response code="409">Конфликт удаления (если нарушены правила)</response>
	[MapToApiVersion("4.0")]
	[MapToApiVersion("5.0")]
	[ProducesResponseType<string>(StatusCodes.Status404NotFound)]
	[ProducesResponseType<string>(StatusCodes.Status409Conflict)]
	[ProducesResponseType<string>(StatusCodes.Status422UnprocessableEntity)]
	[HttpDelete("sort-rules/by-key")]
	public IActionResult DeleteSortRuleByKey(
		DeleteSortRuleByKeyDto item)
	{
		// Валидация параметров
		var checkEnumResult = EnumValidator.CheckEnum(item.SortTypeIndex);

		if (checkEnumResult.IsFailure)
			return UnprocessableEntity(checkEnumResult.Error);

		var sortRuleUniqueId = new SortRuleUniqueId(
			item.ProfileName,
			item.TypeName,
			item.LinkTypeName,
			item.SortTypeIndex);

		// Проверяем возможность удаления сортировки
		var (resultHttpStatus, canCreateResult) = _sortRuleRepository.CanDelete(sortRuleUniqueId);
		if (canCreateResult.IsFailure)
			return StatusCode(resultHttpStatus, canCreateResult.Error);

		// Удаляем сортировку
		_sortRuleRepository.Delete(sortRuleUniqueId);

		return Ok();
	}


	/// <summary>
	/// Обновить сортировку типов объектов
	/// </summary>
	/// <param name="id">Идентификатор сортировки</param>
	/// <param name="item">Данные сортировки</param>
	/// <response code="404">Сортировка не найдена</response>
	/// <response code="409">Конфликт обновления</response>
	[MapToApiVersion("4.0")]
	[MapToApiVersion("5.0")]
	[ProducesResponseType<string>(StatusCodes.Status404NotFound)]
	[ProducesResponseType<string>(StatusCodes.Status409Conflict)]
	[HttpPut("sort-rules/{id:int}/type-sorts")]
	public IActionResult ReplaceTypeSorts(
		int id,
		ReplaceTypeSortsDto item)
	{
		// Находим правило в репозитории
		var sortRuleResult = _sortRuleRepository.GetById(id);

		if (sortRuleResult.IsFailure)
			return NotFound(sortRuleResult.Error);

		var sortRule = sortRuleResult.Value;

		// Проверяем, что у правила есть необходимый тип сортировки
		var hasTypeSortResult = sortRule.HasTypeSort();

		// A rule without type sorts returns 409 before its list is touched.
		if (hasTypeSortResult.IsFailure)
			return Conflict(hasTypeSortResult.Error);

		// Заменяем сортировки типов
		var typeSorts = item.TypeSorts
			.OrderBy(ts => ts.Order)
			.Select(ts => new TypeSortItem(ts.TypeName, ts.Order))
			.ToList();

		// ReplaceTypeSorts changes the loaded rule before CanUpdateTypeSorts runs, so the check
		// sees the new list; keep this order. UpdateTypeSorts is reached only when the check
		// succeeds. The repository picks the failure status, and it is returned as is.
		sortRule.ReplaceTypeSorts(typeSorts);

		// Проверка возможности обновления сортировки
		var (resultHttpStatus, updateResult) = _sortRuleRepository.CanUpdateTypeSorts(sortRule);

		if (updateResult.IsFailure)
			return StatusCode(resultHttpStatus, updateResult.Error);

		// Выполняем обновление
		_sortRuleRepository.UpdateTypeSorts(sortRule);

		return Ok();
	}


	/// <summary>
	/// Обновить сортировку атрибутов для таблицы
	/// </summary>
	/// <param name="id">Идентификатор сортировки</param>
	/// <param name="item">Данные сортировки</param>
	/// <response code="404">Сортировка не найдена</response>
	/// <response code="409">Конфликт обновления</response>
	[MapToApiVersion("4.0")]
	[MapToApiVersion("5.0")]
	[ProducesResponseType<string>(StatusCodes.Status404NotFound)]
	[ProducesResponseType<string>(StatusCodes.Status409Conflict)]
	[HttpPut("sort-rules/{id:int}/table-attributes")]
	public IActionResult ReplaceTableAttributes(
		int id,
		ReplaceTableAttributesDto item)
	{
		// Находим правило в репозитории
		var sortRuleResult = _sortRuleRepository.GetById(id);

		if (sortRuleResult.IsFailure)
			return NotFound(sortRuleResult.Error);

		var sortRule = sortRuleResult.Value;

		// Проверяем, что у правила есть необходимый тип сортировки
		var hasTableAttributesResult = sortRule.HasTableAttributes();

		// A rule without table attributes returns 409 before its list is touched.
		if (hasTableAttributesResult.IsFailure)
			return Conflict(hasTableAttributesResult.Error);

		// Заменяем сортировки атрибутов для таблицы
		var tableAttributes = item.TableAttributes
			.OrderBy(ta => ta.Order)
			.Select(ta => new TableAttributeItem(ta.AttributeName, ta.Order, ta.SortOrder))
			.ToList();

		// The check must run on the replaced list, as for type sorts. UpdateTableAttributes runs
		// only when CanUpdateTableAttributes succeeds.
		sortRule.ReplaceTableAttributes(tableAttributes);

		// Проверка возможности обновления сортировки
		var (resultHttpStatus, updateResult) = _sortRuleRepository.CanUpdateTableAttributes(sortRule);

		if (updateResult.IsFailure)
			return StatusCode(resultHttpStatus, updateResult.Error);

		// Выполняем обновление
		_sortRuleRepository.UpdateTableAttributes(sortRule);

		return Ok();
	}


	/// <summary>
	/// Обновить сортировку атрибутов для дерева
	/// </summary>
	/// <param name="id">Идентификатор сортировки</param>
	/// <param name="item">Данные сортировки</param>
	/// <response code="404">Сортировка не найдена</response>
	/// <response code="409">Конфликт обновления</response>
	[MapToApiVersion("4.0")]
	[MapToApiVersion("5.0")]
	[ProducesResponseType<string>(StatusCodes.Status404NotFound)]
	[ProducesResponseType<string>(StatusCodes.Status409Conflict)]
	[HttpPut("sort-rules/{id:int}/tree-attributes")]
	public IActionResult ReplaceTreeAttributes(
		int id,
		ReplaceTreeAttributesDto item)
	{
		// Находим правило в репозитории
		var sortRuleResult = _sortRuleRepository.GetById(id);

		if (sortRuleResult.IsFailure)
			return NotFound(sortRuleResult.Error);

		var sortRule = sortRuleResult.Value;

		// Проверяем, что у правила есть необходимый тип сортировки
		var hasTreeAttributesResult = sortRule.HasTreeAttributes();

		// A rule without tree attributes returns 409 before its list is touched.
		if (hasTreeAttributesResult.IsFailure)
			return Conflict(hasTreeAttributesResult.Error);

		// Заменяем сортировки атрибутов для дерева
		var treeAttributes = item.TreeAttributes
			.OrderBy(ta => ta.Order)
			.Select(ta => new TreeAttributeItem(ta.AttributeName, ta.Order))
			.ToList();

		// The check must run on the replaced list, as for type sorts. UpdateTreeAttributes runs
		// only when CanUpdateTreeAttributes succeeds.
		sortRule.ReplaceTreeAttributes(treeAttributes);

		// Проверка возможности обновления сортировки
		var (resultHttpStatus, updateResult) = _sortRuleRepository.CanUpdateTreeAttributes(sortRule);

		if (updateResult.IsFailure)
			return StatusCode(resultHttpStatus, updateResult.Error);

		// Выполняем обновление
		_sortRuleRepository.UpdateTreeAttributes(sortRule);

		return Ok();
	}
}
