using Asp.Versioning;
using Microsoft.AspNetCore.Mvc;
using Welletec.Plm.AppServer.Contracts.WorkFlow;
using Welletec.Plm.AppServer.WebApi.DTO.Navigator;
using Welletec.Plm.AppServer.WebApi.Extensions;
using Welletec.Plm.AppServer.WebApi.Enums.Navigator;

namespace Welletec.Plm.AppServer.WebApi.Controllers.Navigator;

/// <summary>
/// Serves only version 5.0, with no unversioned route and no earlier-version base class.
/// </summary>
[Tags("Navigator")]
[Route("api/v{version:apiVersion}/Navigator")]
[ApiVersion("5.0")]
public class NavigatorControllerV5: ApiController
{
	private readonly INavigatorContract _navigatorSystem;
	
	/// <summary>
	/// Конструктор класса контроллера 
	/// </summary>
	/// <param name="navigatorSystem">Основной рабочий класс функций Навигатора</param>
	/// <exception cref="ArgumentNullException">Исключения, генерируемое при отсутвии ссылки на объект основного класса - смотреть WebConnectorNavigator</exception>
	public NavigatorControllerV5(INavigatorContract navigatorSystem)
	{
		// Fails at construction when no contract is supplied, rather than at the first request.
		_navigatorSystem = navigatorSystem ?? throw new ArgumentNullException(nameof(navigatorSystem));
	}
	
	/// <summary>
	/// Получение списка объектов с типом = 5000 и состоянием = 0 (задания/процедуры) для подключения сервера 
	/// (<see cref="DTO.Navigator.GetUnreceivedTasksQuantOutputDto"/>) для вывода не более 1000 последних по дате записи
	/// </summary>
	/// <param name="mode">Маска для выдачи объектов с типом = 5000 и состоянием = 0 (задания/процедуры) </param>
	/// <returns>Возвращает <see cref="DTO.Navigator.GetUnreceivedTasksQuantOutputDto"/></returns>
	[HttpGet("tasks/unreceived-quantity")]
	public ActionResult<IEnumerable<GetUnreceivedTasksQuantOutputDto>> GetUnreceivedTasksQuant(GetUnreceivedTasksQuantOutputModes mode)
	{
		// The contract receives the enum's numeric value, so renumbering
		// GetUnreceivedTasksQuantOutputModes members changes what is queried. ToList reads the
		// rows inside the action.
		var result = _navigatorSystem.GetUnreceivedTasksQuant((int)mode).ReadToEnumerable<GetUnreceivedTasksQuantOutputDto>().ToList();
		return Ok(result);
	}
}
