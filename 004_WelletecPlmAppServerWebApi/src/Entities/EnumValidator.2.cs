using System.Collections;
using System.Reflection;
using CSharpFunctionalExtensions;

namespace Welletec.Plm.AppServer.WebApi.Entities;

/// <summary>
/// Класс предназначен для валидации значений перечислений
/// </summary>
public static class EnumValidator
{
	/// <summary>
	/// Осуществляет проверку является ли переменная перечислением и существует ли в этом перечислении указанное значение
	/// </summary>
	/// <param name="enumValue">Значение перечисления</param>
	/// <typeparam name="T">Тип перечисления</typeparam>
	/// <returns>Если проверка прошла успешно, возвращается "Result.Success"</returns>
	/// <exception cref="InvalidOperationException">Если параметр "enumValue" имеет тип, не являющийся перечислением</exception>
	public static Result CheckEnum<T>(T enumValue)
	{
		// Also throws NullReferenceException when enumValue is null, since GetType is called on
		// it.
		if (!enumValue.GetType().IsEnum)
		{
			throw new InvalidOperationException("Тип " + enumValue.GetType().Name + " не является перечислением");
		}

		if (!Enum.IsDefined(enumValue.GetType(), enumValue))
		{
			return Result.Failure($"{enumValue.GetType().Name} = {enumValue} не существует");
		}

		return Result.Success();
	}

	/// <summary>
	/// Осуществляет проверку, является ли переменная перечислением, поддерживающая побитовую комбинацию значений своих членов <br />
	/// (с установленным атрибутом "Flags"), и существуют ли в нем комбинированные члены
	/// </summary>
	/// <param name="flagsValue">Значение перечисления</param>
	/// <typeparam name="T">Тип перечисления</typeparam>
	/// <returns>Если проверка прошла успешно, возвращается "Result.Success"</returns>
	/// <exception cref="InvalidOperationException">Если параметр "flagsValue" имеет тип, не являющийся перечислением, поддерживающим побитовую комбинацию значений своих членов</exception>
	public static Result CheckFlags<T>(T flagsValue)
		where T : Enum
	{
		// Only enums marked with the Flags attribute are accepted.
		if (flagsValue.GetType().GetCustomAttribute<FlagsAttribute>() == null)
		{
			throw new InvalidOperationException("Тип " + flagsValue.GetType().Name + " не является перечислением, которое" +
					" поддерживает побитовую комбинацию значений своих членов");
		}

		// Valid flags are the defined single-bit members plus 0 when defined; combined members
		// such as 3 are not counted.
		var allFlagsElements = GetAllFlagsElements(flagsValue);
		var currentFlagsElements = GetCurrentFlagsElements(flagsValue);
		// Any set bit that has no single-bit member of its own makes the value invalid; with
		// Read=1 and Write=2, 5 fails on 4.
		var exceptFlagsElements = currentFlagsElements.Except(allFlagsElements);

		if (exceptFlagsElements.Any())
		{
			return Result.Failure($"{flagsValue.GetType().Name} = {flagsValue} не существует");
		}

		return Result.Success();
	}

	/// <summary>
	/// Получает значения перечисления, равные нулю или степени двойки
	/// </summary>
	/// <param name="flagsValue">Значение перечисления</param>
	/// <typeparam name="T">Тип перечисления</typeparam>
	private static List<int> GetAllFlagsElements<T>(T flagsValue)
	{
		// Cast to int assumes an int-based enum; other underlying types fail here.
		var enumValues = Enum.GetValues(flagsValue.GetType()).Cast<int>().ToList();
		var allFlagElements = new List<int>();

		if (enumValues.Contains(0))
		{
			allFlagElements.Add(0);
		}
			
		// Значения перечисления, равные степени двойки
		for (var i = 0; i < 31; i++)
		{
			var enumValue = (int)Math.Pow(2, i);

			if (enumValues.Contains(enumValue))
			{
				allFlagElements.Add(enumValue);
			}
		}

		return allFlagElements;
	}

	/// <summary>
	/// Получает установленные значения перечисления либо ноль, если таких значений нет
	/// </summary>
	/// <param name="flagsValue">Значение перечисления</param>
	/// <typeparam name="T">Тип перечисления</typeparam>
	private static List<int> GetCurrentFlagsElements<T>(T flagsValue)
	{
		// Zero yields {0}, so 0 is valid only when the enum defines a member equal to 0.
		if ((int)(object)flagsValue == 0)
		{
			// Если значение перечисления = 0
			return new List<int> { 0 };
		}

		// Конвертирование целочисленного значения перечисления в битовый массив
		var flagsValueBits = new BitArray(BitConverter.GetBytes((int)(object)flagsValue));
		var currentFlagsElements = new List<int>();
		// Bit 31 is ignored, so a negative value with only bit 31 set passes the check.
		for (var k = 0; k < 31; k++)
		{
			var value = (int)Math.Pow(2, k);

			if (flagsValueBits[k])
			{
				currentFlagsElements.Add(value);
			}
		}

		return currentFlagsElements;
	}
}
