/*
 * Exposes HTTP endpoints for per-event notification settings and for per-user exclusions from
 * those notifications, each passing its inputs straight to the injected config-notify contract.
 * Every endpoint that takes an event code first resolves it through NotifyOption.GetByCode and
 * answers 404 with the lookup's error text when it fails, so the contract is called only for codes
 * that lookup accepts. Reads turn the contract's result into DTOs with ReadToEnumerable, and
 * GetNotifySettings also adds group and event names from the same lookup.
 */
using Welletec.Plm.AppServer.WebApi.DTO.ConfigNotifySystem;
using Asp.Versioning;
using Microsoft.AspNetCore.Mvc;
using System;
using Welletec.Plm.AppServer.WebApi.Extensions;
using CSharpFunctionalExtensions;

namespace Welletec.Plm.AppServer.WebApi.Controllers.ServiceContracts.ConfigServer.NotifySystem;

[Route("api/v{version:apiVersion}/[controller]")]
[ApiController]
[ApiVersion("3.0")]
public class ConfigNotifySystemController : ApiController
{
    private readonly Welletec.Plm.AppServer.Contracts.ConfigServer.IConfigNotifySystemContract _configNotifySystemContract;

    public ConfigNotifySystemController(Welletec.Plm.AppServer.Contracts.ConfigServer.IConfigNotifySystemContract configNotifySystemContract)
    {
        // Throws ArgumentNullException when the object is built, rather than on the first request,
        // if no contract is supplied.
        _configNotifySystemContract =  
            configNotifySystemContract 
            ?? throw new ArgumentNullException(nameof(configNotifySystemContract));
    }
    
    /// Возвращает настройки событий отображаемых в СУО
    [MapToApiVersion("3.0")]
    [HttpGet("notify-settings")]
    public ActionResult<IEnumerable<GetNotifySettingsOutputDto>> GetNotifySettings()            
    {
        // Rows are read into the intermediate Dao type, not straight into the output DTO, because
        // GroupName and EventName are set separately below from NotifyOption rather than taken
        // from the row.
        var queryResult = 
            _configNotifySystemContract.GetNotifySettings()
                                       .ReadToEnumerable<GetNotifySettingsDao>();
        List<GetNotifySettingsOutputDto> ret = new List<GetNotifySettingsOutputDto>();                                                     
        foreach (var notified in queryResult) 
        {
            // Both names start with a fixed default text, which stays in the response for any
            // stored code that GetByCode does not resolve; such rows are still returned, not
            // dropped.
            var dto = new GetNotifySettingsOutputDto { 
                Code = notified.Code,
                InitiatorsBeNotified = notified.InitiatorsBeNotified,
                ExecutorsBeNotified = notified.ExecutorsBeNotified,
                SubscribersBeNotified = notified.SubscribersBeNotified,
                ReviewersBeNotified = notified.ReviewersBeNotified,
                GroupName = "Не определенно",
                EventName = "Не определенно",
            };
            var noidc = NotifyOption.GetByCode(notified.Code);
            if (noidc.IsSuccess) {
                dto.GroupName = noidc.Value.GroupName;
                dto.EventName = noidc.Value.EventName;
            }
            ret.Add(dto);
        }

        // Rows keep the order in which the contract's result yields them.
        return Ok(ret);
    }

    /// Обновляет значения событий отображаемых в СУО
    [MapToApiVersion("3.0")]
    [ProducesResponseType(200)]
    [ProducesResponseType(typeof(string), 404)]
    [HttpPost("notify-settings/{code:int}")]
    public IActionResult SetNotifySettings(int code, SetNotifySettingsInputDto item)                        
    {        
        var noidc = NotifyOption.GetByCode(code);
        if (noidc.IsFailure) {
            return NotFound(noidc.Error);
        }

        // Each flag becomes 1 only when it equals true; false, or null if the property allows it,
        // gives 0 and so turns that recipient group's notification off.
        _configNotifySystemContract.SetNotifySettings(
                                    code, 
                                    item.NotifyInitiators==true?1:0, 
                                    item.NotifyExecutors==true?1:0, 
                                    item.NotifySubscribers==true?1:0, 
                                    item.NotifyReviewers==true?1:0
                                    );
        return Ok();
    }
    
    /// Добавляет пользователя в исключения получения событий по уведомлениям для СУО
    [MapToApiVersion("3.0")]
    [ProducesResponseType(200)]
    [ProducesResponseType(typeof(string), 404)]
    [HttpPost("notify-settings/{code:int}/ignore-users/{userId:int}/register")]
    public IActionResult SetIgnoreNotifyUser(int code, int userId, SetIgnoreNotifyUserInputDto item) 
    {
        var noidc = NotifyOption.GetByCode(code);
        if (noidc.IsFailure) {
            return NotFound(noidc.Error);
        }

        // The four appointment flags are converted the same way; code and userId come from the
        // route, while the body supplies only the flags.
        _configNotifySystemContract.SetIgnoreNotifyUser(  
                                    code,
                                    userId, 
                                    item.AppointAsInitiator==true?1:0, 
                                    item.AppointAsExecutor==true?1:0, 
                                    item.AppointAsSubscriber==true?1:0,
                                    item.AppointAsReviewer==true?1:0
                                    );
        return Ok();                                    
    }
    
    /// Удаляет пользователя из исключений получения событий по уведомлениям для СУО
    [MapToApiVersion("3.0")]
    [ProducesResponseType(200)]
    [ProducesResponseType(typeof(string), 404)]
    [HttpDelete("notify-settings/{code:int}/ignore-users/{userId:int}/abolition")]
    public IActionResult DelIgnoreNotifyUser(int code, int userId)
    {
        var noidc = NotifyOption.GetByCode(code);
        if (noidc.IsFailure) {
            return NotFound(noidc.Error);
        }

        // No body is read here; the exclusion is identified by the route values alone.
        _configNotifySystemContract.DelIgnoreNotifyUser(code, userId);
        return Ok();
    }

    /// Возвращает список пользователей имеющих исключения получения событий по уведомлениям для СУО
    [MapToApiVersion("3.0")]
    [ProducesResponseType(typeof(IEnumerable<GetIgnoreNotifyUsersOutputDto>), 200)]
    [ProducesResponseType(typeof(string), 404)]
    [HttpGet("notify-settings/{code:int}/ignore-users")]
    public ActionResult<IEnumerable<GetIgnoreNotifyUsersOutputDto>> GetIgnoreNotifyUsers(int code)
    {
        var noidc = NotifyOption.GetByCode(code);
        if (noidc.IsFailure) {
            return NotFound(noidc.Error);
        }

        // For a known code an empty list still comes back as 200, so 404 means the code is
        // unknown, not that it has no excluded users.
        var ignores = _configNotifySystemContract.GetIgnoreNotifyUsers(code).ReadToEnumerable<GetIgnoreNotifyUsersOutputDto>();

        return Ok(ignores);
    }
}
