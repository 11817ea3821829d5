using Welletec.Plm.AppServer.WebApi.DTO.Numerator;
using Welletec.Plm.AppServer.Contracts;
using Welletec.Plm.AppServer.WebApi.Extensions;
using Microsoft.AspNetCore.Mvc;
using Asp.Versioning;

namespace Welletec.Plm.AppServer.WebApi.Controllers.Numerator;

/// <summary>
/// Класс функций облегченного сервиса для работы со справочником "Последовательности нумерации" с версионированием API
/// </summary>
[Tags("Numerator")]
[Route("api/Numerator")]
[ApiVersion("1.0")]
public class NumeratorControllerV1: ApiController
{
	/// <summary>
	/// Protected so the V2 and V3 controllers, which hold no field of their own, reach the same
	/// contract instance.
	/// </summary>
	protected readonly INumeratorContract _numeratorSystem;

	public NumeratorControllerV1(INumeratorContract numeratorSystem)
	{
		_numeratorSystem = numeratorSystem;
	}

	/// <summary>
	/// Функция, возвращающая last_value для последовательности с именем name
	/// </summary>
	/// <param name="name">Имя последовательности нумерации</param>
	/// <returns>
	/// NumeratorId - Идентификатор последовательности нумерации
	/// LastValue - Значение на текущий момент для последовательности нумерации
	/// </returns>
	[HttpGet("get-sequences-by-name")]
	public IEnumerable<GetSequencesByNameOutputDto> GetSequencesByName(string name)
	{
		// Returns the contract's rows as read, without ToList; the V3 action for this route
		// materializes them first.
		return _numeratorSystem.GetSequencesByName(name).ReadToEnumerable<GetSequencesByNameOutputDto>();
	}

	/// <summary>
	/// Функция, определяющая последовательность нумерации
	/// </summary>
	/// <param name="objectParams">
	/// Name - Имя вновь создаваемой последовательности нумерации,
	/// Patterns - Шаблон нумерации,
	/// Step - Шаг итерации нумерации,
	/// MinValue - Минимальное значение нумератора,
	/// MaxValue - Максимальное значение нумератора,
	/// IsCycled - Флаг, определяющий циклический нумератор
	/// </param>
	/// <returns>Идентификатор последовательности нумерации</returns>
	/// <exception cref="Exception">
	/// Такая последовательность нумерации уже существует
	/// </exception>
	[HttpPost("create-numerator")]
	public int CreateNumerator(CreateNumeratorInputDto objectParams)
	{
		// Arguments are positional and must follow the contract signature, so keep this order when
		// the contract changes. V3 passes Format where this version passes Patterns.
		return _numeratorSystem.CreateNumerator(objectParams.Name, objectParams.Patterns, objectParams.Step, objectParams.MinValue,
			objectParams.MaxValue, objectParams.IsCycled);
	}

	/// <summary>
	/// Процедура обновляет данные последовательности нумерации по её идентификатору.
	/// Если для переданного идентификатора последовательности нумерации не существует, то генерится исключение
	/// </summary>
	/// <param name="objectParams">
	/// Id - Идентификатор последовательности нумерации,
	/// Name - Новое имя последовательности нумерации,
	/// Patterns - Новый шаблон нумерации,
	/// Step - Новый шаг итерации нумерации,
	/// MinValue - Новое минимальное значение нумератора,
	/// MaxValue - Новое максимальное значение нумератора,
	/// IsCycled - Новый флаг, определяющий циклический нумератор
	/// </param>
	[HttpPost("update-numerator")]
	public ActionResult UpdateNumerator(UpdateNumeratorInputDto objectParams)
	{
		// Any exception from the contract, including the one for an unknown id, propagates out of
		// the action. Ok is reached only after the update returns.
		_numeratorSystem.UpdateNumerator(objectParams.Id, objectParams.Name, objectParams.Patterns, objectParams.Step, objectParams.MinValue, objectParams.MaxValue, objectParams.IsCycled);

		return Ok();
	}

	/// <summary>
	/// Процедура сбрасывает значение LastValue последовательности нумерации
	/// до значения MinValue с дополнительной проверкой вхождения. 
	/// Если LastValue не в диапазоне значений (MinValue, MaxValue), то сбрасывает на MinValue.
	/// </summary>
	/// <param name="objectParams">Id - Идентификатор последовательности нумерации</param>
	[HttpPost("reset-numerator")]
	public ActionResult ResetNumerator(ResetNumeratorInputDto objectParams)
	{
		// The controller does no range check of its own. The reset rule in the summary is left to
		// the contract.
		_numeratorSystem.ResetNumerator(objectParams.Id);

		return Ok();
	}

	/// <summary>
	/// Функция добавляет запись в СГенерированные номера таблицы Последовательности нумерации
	/// Возвращает значение для последовательности ID.LastValue увеличенное на Step с проверкой по [MinValue; MaxValue]. 
	/// Если LastValue не в диапазоне значений [MinValue, MaxValue], 
	/// то возвращает нулевую строку rows{"GetNextNumeratorValue":0}. 
	/// Метод имеет обратную совместимость (можно применить вместо устаревшего GetNextSequenceValue)
	/// </summary>
	/// <param name="id">Идентификатор последовательности нумерации</param>
	/// <returns>Новое значение нумератора</returns>
	[HttpGet("get-next-numerator-value")]
	public int GetNextNumeratorValue(int id)
	{
		// Plain int result, so the 0 described above reaches the client as a normal success body,
		// not as an error status.
		return _numeratorSystem.GetNextNumeratorValue(id);
	}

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
	[HttpGet("get-info-about-numerator")]
	public IEnumerable<GetInfoAboutNumeratorOutputDto> GetInfoAboutNumerator(int id)
	{
		// For versions 3.0 to 5.0 this route is served by the V3 action, which returns a different
		// output DTO.
		return _numeratorSystem.GetInfoAboutNumerator(id).ReadToEnumerable<GetInfoAboutNumeratorOutputDto>();
	}
}
