using CSharpFunctionalExtensions;

namespace Welletec.Plm.AppServer.WebApi.Entities;

/// <summary>
/// Класс предназначен для валидации логина windows-пользователей
/// </summary>
public static class NtUserValidator
{
	/// <summary>
	/// Осуществляет проверку корректности логина windows-пользователя
	/// </summary>
	/// <param name="login">Логин</param>
	/// <returns>Если проверка прошла успешно, возвращается "Result.Success"</returns>
	public static Result ValidateNtUserLogin(string login)
	{
		// A null login gives index 0, so it fails the format check below.
		var domainEndedIndex = login?.IndexOf('\\') ?? 0;

		if (domainEndedIndex < 1)
		{
			return Result.Failure($"Логин пользователя ({login}) должен быть в формате Domain\\Login");
		}

		// Проверка, чтобы в имени домена не было точки
		if (login.IndexOf('.', 0, domainEndedIndex) != -1)
		{
			return Result.Failure($"В имени домена логина ({login}) не должно быть символа точки");
		}

		if (login.IndexOf(' ', 0, domainEndedIndex) != -1)
		{
			return Result.Failure($"В имени домена логина ({login}) не должно быть символа пробела");
		}

		return Result.Success();
	}
}
