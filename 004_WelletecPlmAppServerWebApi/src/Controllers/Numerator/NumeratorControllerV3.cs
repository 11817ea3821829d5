using Asp.Versioning;
using Microsoft.AspNetCore.Mvc;

using Welletec.Plm.AppServer.WebApi.Extensions;
using Welletec.Plm.AppServer.Contracts;
using Welletec.Plm.AppServer.WebApi.DTO.Numerator;

namespace Welletec.Plm.AppServer.WebApi.Controllers.Numerator;

/// <summary>
/// Класс функций облегченного сервиса для работы со справочником "Последовательности нумерации" с версионированием API
/// </summary>
[Tags("Numerator")]
[ApiVersion("3.0")]
[ApiVersion("4.0")]
[ApiVersion("5.0")]
public class NumeratorControllerV3: NumeratorControllerV2
{
	/// <summary>
	/// Declares no Route, so it inherits the api/v{version}/Numerator template from V2. Changing
	/// V2's Route moves these URLs too.
	/// </summary>
	public NumeratorControllerV3(INumeratorContract numeratorSystem)
		: base(numeratorSystem)
	{ }

	/// <summary>
	/// Процедура возвращает информацию о последовательности нумерации
	/// </summary>
	/// <param name="id">
	/// Идентификатор последовательности нумерации
	/// </param>
	/// <returns>
	/// NumeratorId - Идентификатор последовательности нумерации
	/// Name - Имя последовательности нумерации
	/// Format - Формат нумератора
	/// Step - Шаг последовательности нумерации
	/// MinValue - Минимальное значение последовательности нумерации
	/// MaxValue - Максимальное значение последовательности нумерации
	/// IsCycled - Признак, определяющий циклический нумератор последовательности
	/// LastValue - Последнее значение последовательности
	/// </returns>
	[MapToApiVersion("3.0")]
	[MapToApiVersion("4.0")]
	[MapToApiVersion("5.0")]
	[HttpGet("get-info-about-numerator")]
	public new ActionResult<IEnumerable<V3_GetInfoAboutNumeratorOutputDto>> V3_GetInfoAboutNumerator(int id)
	{
		// Shares route and verb with the inherited GetInfoAboutNumerator. The MapToApiVersion
		// attributes tie this action to 3.0 to 5.0. ToList reads every row inside the action, so a
		// read failure surfaces here rather than while the response is written.
		var result = _numeratorSystem.GetInfoAboutNumerator(id).ReadToEnumerable<V3_GetInfoAboutNumeratorOutputDto>().ToList();
		return Ok(result);
	}

	/// <summary>
	/// Функция, определяющая последовательность нумерации
	/// </summary>
	/// <param name="item">Данные новой последовательности нумерации</param>
	/// <returns>Идентификатор последовательности нумерации</returns>
	/// <exception cref="Exception">
	/// Такая последовательность нумерации уже существует
	/// </exception>
	[MapToApiVersion("3.0")]
	[MapToApiVersion("4.0")]
	[MapToApiVersion("5.0")]
	[HttpPost("create-numerator")]
	public ActionResult<int> CreateNumerator(V3_CreateNumeratorInputDto item)
	{
		// Overloads the V1 CreateNumerator by DTO type. Format takes the position V1 gives to
		// Patterns.
		var result = _numeratorSystem.CreateNumerator(item.Name, item.Format, item.Step, item.MinValue, item.MaxValue, item.IsCycled);
		return Ok(result);
	}

	/// <summary>
	/// Процедура обновляет данные последовательности нумерации по её идентификатору.
	/// Если для переданного идентификатора последовательности нумерации не существует, то генерится исключение
	/// </summary>
	/// <param name="item">Данные обновляемой последовательности нумерации</param>
	[MapToApiVersion("3.0")]
	[MapToApiVersion("4.0")]
	[MapToApiVersion("5.0")]
	[HttpPost("update-numerator")]
	public IActionResult UpdateNumerator(V3_UpdateNumeratorInputDto item)
	{
		// Same argument order as create, with Format again in the pattern position.
		_numeratorSystem.UpdateNumerator(item.Id, item.Name, item.Format, item.Step, item.MinValue, item.MaxValue, item.IsCycled);
		return Ok();
	}

	/// <summary>
	/// Функция, возвращающая last_value для последовательности с именем name
	/// </summary>
	/// <param name="name">Имя последовательности нумерации</param>
	/// <returns>
	/// Id - Идентификатор последовательности нумерации
	/// LastValue - Значение на текущий момент для последовательности нумерации
	/// </returns>
	[MapToApiVersion("3.0")]
	[MapToApiVersion("4.0")]
	[MapToApiVersion("5.0")]
	[HttpGet("get-sequences-by-name")]
	public ActionResult<IEnumerable<V3_GetSequencesByNameOutputDto>> V3_GetSequencesByName(string name)
	{
		// Materialized like the info action. The summary names the identifier field Id rather than
		// NumeratorId.
		var result = _numeratorSystem.GetSequencesByName(name).ReadToEnumerable<V3_GetSequencesByNameOutputDto>().ToList();
		return Ok(result);
	}
}
