/*
 * Exposes HTTP endpoints for the local PDM checkout, each delegating to the checkout contract,
 * with integer checkout ids from the form turned into strings for the contract. The listing
 * endpoint maps the current-base metadata into DTOs. Cancel uses that listing to confirm the
 * checkout exists before cancelling it and cleaning up the affected files. A private helper reads
 * the current user's row and stamps it with the connection's current base name.
 */
using Welletec.Plm.AppServer.Common;
using Welletec.Plm.AppServer.Contracts;
using Welletec.Plm.AppServer.Contracts.Models;
using Welletec.Plm.AppServer.WebApi.Controllers.Auth.Dto;
using Welletec.Plm.AppServer.WebApi.Controllers.Pdm.Dto;
using Welletec.Plm.AppServer.WebApi.Extensions;
using Asp.Versioning;
using Microsoft.AspNetCore.Authorization;
using Microsoft.AspNetCore.Mvc;
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;

namespace Welletec.Plm.AppServer.WebApi.Controllers.Pdm
{
    /// <summary>
    /// 🛠 Управление локальным PDM (Checkout)
    /// </summary>
    [Route("api/[controller]")]
    [ApiController]
    [ApiExplorerSettings(IgnoreApi = true)]
    [ApiVersion("1.0")]
    public class PdmCheckoutController : ApiController
    {
        /// <summary>
        /// Holds the service that performs every checkout operation; the actions here add no logic
        /// beyond argument conversion.
        /// </summary>
        protected readonly ICheckOutContract _checkOutContract;
        protected readonly IMetaDataContract _metaDataSystem;
        protected readonly IMainSystemConnectionContract _connection;
        protected readonly IMetaDataContract _metaDataContract;

        /// <summary>
        /// Two IMetaDataContract parameters are injected separately: user info is read through
        /// _metaDataSystem, and checkout listing through _metaDataContract.
        /// </summary>
        public PdmCheckoutController(ICheckOutContract checkOutContract, IMetaDataContract metaDataSystem, IMainSystemConnectionContract connection, IMetaDataContract metaDataContract)
        {
            _checkOutContract = checkOutContract;
            _metaDataContract = metaDataContract;
            _connection = connection;
            _metaDataSystem = metaDataSystem;
        }

        /// <summary>
        /// Захватить объект в рабочую папку 
        /// </summary>
        /// <param name="typeName">Тип объекта</param>
        /// <param name="productName">Имя объекта</param>
        /// <param name="versionNumber">Номер версии</param>
        /// <param name="mode">Схема состава изделия (0/1)</param>
        /// <returns>checkoutId Идентфикатор захваченного объекта</returns>
        [Obsolete("Используй CheckOut")]
        [HttpPost]
        [Route("[action]")]
        public int CheckOut([FromForm] string typeName, [FromForm] string productName, [FromForm] string versionNumber, [FromForm] int mode = 0)
        {
            // Whatever the contract returns is passed through Convert.ToInt32 so the action can
            // return a plain int checkout id.
            return Convert.ToInt32(_checkOutContract.CheckOut(typeName, productName, versionNumber, mode));
        }

        /// <summary>
        /// Добавить объект в рабочую папку 
        /// </summary>
        /// <param name="idVersion">Идентфикатор версии</param>
        /// <param name="isRoot">Признак, что версия - корень</param>
        [Obsolete("Используй AddToCheckOut")]
        [HttpPost]
        [Route("add-to-checkout")]
        public IActionResult AddToCheckOut([FromForm] int idVersion, [FromForm] bool isRoot)
        {
            _checkOutContract.AddToCheckOut(idVersion, isRoot);
            return Ok();
        }

        /// <summary>
        /// Присоединиться к захваченному объекту
        /// </summary>
        /// <param name="checkoutId">Идентфикатор захваченного объекта</param>
        /// <param name="dbName">Имя базы данных</param>
        [Obsolete("Используй ConnectToCheckOut")]
        [HttpPost]
        [Route("connect-to-checkout")]
        public IActionResult ConnectToCheckOut([FromForm] int checkoutId, [FromForm] string dbName)
        {
            // Runs before connecting, so a PdmException other than the "no data" code aborts the
            // request before ConnectToCheckOut is reached.
            var user = GetCurrentUser();
            _checkOutContract.ConnectToCheckOut(checkoutId.ToString(), dbName);
            return Ok();
        }

        /// <summary>
        /// Получает список захваченных объектов
        /// </summary>
        [Obsolete("Используй GetInfoAboutCurrentBase")]
        [HttpGet]
        [Route("get-checkout")]
        public IEnumerable<CheckoutOutputDto> GetCheckout()
        {
            // Reads the .Value of the metadata result and maps its rows to CheckoutOutputDto.
            return Mapper<CheckoutOutputDto>(_metaDataContract.GetInfoAboutCurrentBase(21).Value);
        }

        /// <summary>
        /// Отменяет захват объекта
        /// </summary>
        /// <param name="checkoutId">Идентификатор захваченного объекта</param>
        /// <param name="dbName">Имя базы данных</param>
        [Obsolete("Используй CancelCheckOut")]
        [HttpPost]
        [Route("cancel-checkout")]
        public IActionResult CancelCheckOut([FromForm] int checkoutId, [FromForm] string dbName)
        {
            // Re-queries the checkout list on every call; an id not in the list skips cancellation
            // entirely and the request still returns 200 OK.
            if (GetCheckout().Any(a => a.CheckoutId == checkoutId))
            {
                // Cancel fills fContract with the project files touched by the cancelled checkout.
                _checkOutContract.Cancel(dbName, checkoutId.ToString(), true, out List<PdmProjectFile> fContract);
                // Distinct removes repeated file ids, so files with ids 5, 5 and 7 send [5, 7] to
                // CleanUpWeb.
                _checkOutContract.CleanUpWeb(fContract.Select(f => f.Id).Distinct().ToList());
            }

            return Ok();
        }

        /// <summary>
        /// Отсоединяется от захваченного объекта
        /// </summary>
        /// <param name="checkoutId"> Идентификатор захваченного объекта</param>
        /// <param name="dbName">Имя базы данных</param>
        [Obsolete("Используй DisconnectCheckOut")]
        [HttpPost]
        [Route("disconnect-checkout")]
        public IActionResult DisconnectCheckOut([FromForm] int checkoutId, [FromForm] string dbName)
        {
            _checkOutContract.DisconnectCheckOut(checkoutId.ToString(), dbName);

            // Returns a true body, unlike the other POST actions, which return an empty OK.
            return Ok(true);
        }

        private UserOutputDto GetCurrentUser()
        {
            try
            {
                // Takes only the first user row; an empty result raises IndexOutOfRangeException,
                // which the PdmException catch does not handle.
                var userRow = _metaDataSystem.GetUserInfo().ReadToEnumerable<UserOutputDto>().ToArray()[0];
                // DbName is filled from the live connection, not from the user info query.
                userRow.DbName = _connection.CurrentBase;
                return userRow;
            }
            catch (PdmException e)
            {
                if (e.ErrorCode == 100300) //  нет данных 
                    return null;
                // Any other PdmException code is rethrown unchanged, preserving its stack trace.
                throw;
            }
        }
    }
}
