/*
 * Exposes HTTP endpoints for reading and changing notification settings and per-user notification
 * exclusions, passing each request to the injected IConfigNotifySystemContract. Every endpoint
 * that takes a route code first looks it up in NotifyOption.GetByCode. An unknown code returns 404
 * with the lookup's error message, and the contract is never called. The read-all endpoint instead
 * keeps rows with unknown codes and gives them placeholder group and event names.
 */
using Welletec.Plm.AppServer.Contracts.ConfigServer;
using Welletec.Plm.AppServer.WebApi.Extensions;
using Welletec.Plm.AppServer.WebApi.DTO.ConfigNotifySystem;
using Asp.Versioning;
using Microsoft.AspNetCore.Http;
using Microsoft.AspNetCore.Mvc;

namespace Welletec.Plm.AppServer.WebApi.Controllers.ConfigNotifySystem
{
    /// <summary>
    /// The same class serves API versions 3.0, 4.0 and 5.0, so any change here affects all three
    /// route versions at once.
    /// </summary>
    [Tags("ConfigNotifySystem")]
    [Route("api/v{version:apiVersion}/ConfigNotifySystem")]
    [ApiVersion("3.0")]
    [ApiVersion("4.0")]
    [ApiVersion("5.0")]
    public class ConfigNotifySystemControllerV3 : ApiController
    {
        private readonly IConfigNotifySystemContract _configNotifySystemContract;

        public ConfigNotifySystemControllerV3(IConfigNotifySystemContract configNotifySystemContract)
        {
            // Failing at construction means a missing registration is reported when the controller
            // is created, not later as a null dereference inside an action.
            _configNotifySystemContract = configNotifySystemContract ?? throw new ArgumentNullException(nameof(configNotifySystemContract));
        }

        #region Настройки уведомлений

        /// <summary>
        /// Получить настройки уведомлений
        /// </summary>
        [HttpGet("notify-settings")]
        public ActionResult<IEnumerable<GetNotifySettingsOutputDto>> GetNotifySettings()
        {
            var notifySettingsDaoCollection = _configNotifySystemContract.GetNotifySettings().ReadToEnumerable<GetNotifySettingsDao>();

            var notifySettings = new List<GetNotifySettingsOutputDto>();

            foreach (var item in notifySettingsDaoCollection)
            {
                // The placeholder names stay on the item when its code has no NotifyOption, so
                // such rows are returned rather than dropped.
                var notifySettingsItem = new GetNotifySettingsOutputDto
                {
                    Code = item.Code,
                    InitiatorsBeNotified = item.InitiatorsBeNotified,
                    ExecutorsBeNotified = item.ExecutorsBeNotified,
                    SubscribersBeNotified = item.SubscribersBeNotified,
                    ReviewersBeNotified = item.ReviewersBeNotified,
                    GroupName = "Не определено",
                    EventName = "Не определено"
                };

                // The lookup matches NotifyOption.Code, not its entity id, so a stored code of 8
                // gives group "Бизнес-процессы" and event "Завершение работы бизнес-процесса" even
                // though that option's id is 1. No option has code 49, so a row with that code
                // keeps both placeholders.
                var notifyOptionByCodeRes = NotifyOption.GetByCode(item.Code);

                if (notifyOptionByCodeRes.IsSuccess)
                {
                    notifySettingsItem.GroupName = notifyOptionByCodeRes.Value.GroupName;
                    notifySettingsItem.EventName = notifyOptionByCodeRes.Value.EventName;
                }

                notifySettings.Add(notifySettingsItem);
            }

            return Ok(notifySettings);
        }

        /// <summary>
        /// Установить настройки уведомлений 
        /// </summary>
        /// <param name="code">Код настройки уведомления</param>
        [HttpPost("notify-settings/{code:int}")]
        [ProducesResponseType(200)]
        [ProducesResponseType<string>(404)]
        public IActionResult SetNotifySettings(int code, SetNotifySettingsInputDto item)
        {
            // This check is against the fixed NotifyOption list, not stored data, so POSTing to
            // code 49 returns 404 even if the store had such a row.
            var notifyOptionByCodeRes = NotifyOption.GetByCode(code);
            if (notifyOptionByCodeRes.IsFailure)
                return NotFound(notifyOptionByCodeRes.Error);

            // Each flag is sent as 1 unless it is exactly false, so a null flag, if the DTO allows
            // one, also becomes 1 and enables that recipient.
            _configNotifySystemContract.SetNotifySettings(
                code,
                item.NotifyInitiators != false ? 1 : 0,
                item.NotifyExecutors != false ? 1 : 0,
                item.NotifySubscribers != false ? 1 : 0,
                item.NotifyReviewers != false ? 1 : 0);

            return Ok();
        }

        /// <summary>
        /// Зарегистрировать пользователя в настройках уведомлений 
        /// </summary>
        /// <param name="code">Код настройки уведомления</param>
        /// <param name="userId">Id пользователя</param>
        [HttpPost("notify-settings/{code:int}/ignore-users/{userId:int}/register")]
        [ProducesResponseType(200)]
        [ProducesResponseType<string>(404)]
        public IActionResult SetIgnoreNotifyUser(int code, int userId, SetIgnoreNotifyUserInputDto item)
        {
            var notifyOptionByCodeRes = NotifyOption.GetByCode(code);
            if (notifyOptionByCodeRes.IsFailure)
                return NotFound(notifyOptionByCodeRes.Error);

            // The flags become 1 or 0 by the same rule as in SetNotifySettings, where only an
            // explicit false gives 0. Only the code is validated here; userId is passed on
            // unchecked.
            _configNotifySystemContract.SetIgnoreNotifyUser(
                code,
                userId,
                item.AppointAsInitiator != false ? 1 : 0,
                item.AppointAsExecutor != false ? 1 : 0,
                item.AppointAsSubscriber != false ? 1 : 0,
                item.AppointAsReviewer != false ? 1 : 0);

            return Ok();
        }

        /// <summary>
        /// Отменить регистрацию пользователя в настройках уведомлений 
        /// </summary>
        /// <param name="code">Код настройки уведомления</param>
        /// <param name="userId">Id пользователя</param>
        [HttpDelete("notify-settings/{code:int}/ignore-users/{userId:int}/abolition")]
        [ProducesResponseType(200)]
        [ProducesResponseType<string>(404)]
        public IActionResult DelIgnoreNotifyUser(int code, int userId)
        {
            var notifyOptionByCodeRes = NotifyOption.GetByCode(code);
            if (notifyOptionByCodeRes.IsFailure)
                return NotFound(notifyOptionByCodeRes.Error);

            // Only the code is checked, so an unregistered userId still reaches the contract, and
            // the response is 200 whatever the contract does with it.
            _configNotifySystemContract.DelIgnoreNotifyUser(code, userId);

            return Ok();
        }

        /// <summary>
        /// Получить пользователей пропускаемых в уведомлениях
        /// </summary>
        /// <param name="code">Код настройки уведомления</param>
        [HttpGet("notify-settings/{code:int}/ignore-users")]
        [ProducesResponseType<IEnumerable<GetIgnoreNotifyUsersOutputDto>>(200)]
        [ProducesResponseType<string>(404)]
        public ActionResult<IEnumerable<GetIgnoreNotifyUsersOutputDto>> GetIgnoreNotifyUsers(int code)
        {
            var notifyOptionByCodeRes = NotifyOption.GetByCode(code);
            if (notifyOptionByCodeRes.IsFailure)
                return NotFound(notifyOptionByCodeRes.Error);

            // Rows are read straight into the output DTO, with no group or event name lookup like
            // the one in GetNotifySettings.
            var result = _configNotifySystemContract
                .GetIgnoreNotifyUsers(code)
                .ReadToEnumerable<GetIgnoreNotifyUsersOutputDto>();

            return Ok(result);
        }

        #endregion
    }
}
