/*
 * Thin form-bound endpoints that forward to ICheckOutContract and turn int checkout ids into
 * strings for the contract calls. The listing maps a metadata query for the current base into
 * CheckoutOutputDto. Cancel reuses that listing to confirm the id before it cancels and then
 * passes the returned files' ids to CleanUpWeb. Connect first resolves the current user, so a
 * PdmException other than code 100300 stops it before the contract is called. Every action is
 * marked obsolete and hidden from API explorer output.
 */
using Asp.Versioning;
using Welletec.Plm.AppServer.Common;
using Welletec.Plm.AppServer.Contracts;
using Welletec.Plm.AppServer.Contracts.Models;
using Welletec.Plm.AppServer.WebApi.Controllers.Auth.Dto;
using Welletec.Plm.AppServer.WebApi.Controllers.PdmCheckout.Dto;
using Welletec.Plm.AppServer.WebApi.Extensions;
using Microsoft.AspNetCore.Http;
using Microsoft.AspNetCore.Mvc;

namespace Welletec.Plm.AppServer.WebApi.Controllers.PdmCheckout
{
    [Route("api/PdmCheckout")]
    [ApiExplorerSettings(IgnoreApi = true)]
    [ApiVersion("1.0")]
    [Tags("PdmCheckout")]
    public class PdmCheckoutControllerV1 : ApiController
    {
        protected readonly ICheckOutContract _checkOutContract;
        /// <summary>
        /// Injected separately from _metaDataContract although both have the same interface.
        /// GetCurrentUser reads from this one and GetCheckout from the other.
        /// </summary>
        protected readonly IMetaDataContract _metaDataSystem;
        protected readonly IMainSystemConnectionContract _connection;
        protected readonly IMetaDataContract _metaDataContract;
        public PdmCheckoutControllerV1(ICheckOutContract checkOutContract, IMetaDataContract metaDataSystem, IMainSystemConnectionContract connection, IMetaDataContract metaDataContract)
        {
            _checkOutContract = checkOutContract;
            _metaDataContract = metaDataContract;
            _connection = connection;
            _metaDataSystem = metaDataSystem;
        }

        /// <summary>
        /// 0- открывается в режим редактирования, возвращается id рабочей копии
        /// </summary>
        [Obsolete("Используй CheckOut")]
        [HttpPost]
        [Route("[action]")]
        public int CheckOut([FromForm] string typeName, [FromForm] string productName, [FromForm] string versionNumber, [FromForm] int mode = 0)
        {
            // Convert.ToInt32 turns whatever CheckOut returns into the int id sent back to the
            // client.
            return Convert.ToInt32(_checkOutContract.CheckOut(typeName, productName, versionNumber, mode));
        }

        /// <summary>
        /// добавляет версию в список редактируемых объектов (рабочий стол)
        /// </summary>
        [Obsolete("Используй AddToCheckOut")]
        [HttpPost]
        [Route("add-to-checkout")]
        public Microsoft.AspNetCore.Mvc.IActionResult AddToCheckOut([FromForm] int idVersion, [FromForm] bool isRoot)
        {
            _checkOutContract.AddToCheckOut(idVersion, isRoot);
            return Ok();
        }

        [Obsolete("Используй ConnectToCheckOut")]
        [HttpPost]
        [Route("connect-to-checkout")]
        public Microsoft.AspNetCore.Mvc.IActionResult ConnectToCheckOut([FromForm] int checkoutId, [FromForm] string dbName)
        {
            // The user is discarded. The call still makes a PdmException with any code other than
            // 100300, or an empty user list, end the request before ConnectToCheckOut runs.
            GetCurrentUser();
            _checkOutContract.ConnectToCheckOut(checkoutId.ToString(), dbName);
            return Ok();
        }

        [Obsolete("Используй GetInfoAboutCurrentBase")]
        [HttpGet]
        [Route("get-checkout")]
        public IEnumerable<CheckoutOutputDto> GetCheckout()
        {
            // Each call queries again, so callers such as CancelCheckOut see the checkouts of the
            // base that is current at that moment.
            return Mapper<CheckoutOutputDto>(_metaDataContract.GetInfoAboutCurrentBase(21).Value);
        }

        [Obsolete("Используй CancelCheckOut")]
        [HttpPost]
        [Route("cancel-checkout")]
        public Microsoft.AspNetCore.Mvc.IActionResult CancelCheckOut([FromForm] int checkoutId, [FromForm] string dbName)
        {
            // An id that is not among the current base's checkouts is ignored silently, and the
            // action still returns 200 with no body.
            if (GetCheckout().Any(a => a.CheckoutId == checkoutId))
            {
                //используем метод с фиксацией.
                _checkOutContract.Cancel(dbName, checkoutId.ToString(), true, out List<PdmProjectFile> _fsList);
                // Must follow Cancel, whose out list supplies the ids. Files listed as 5, 5 and 7
                // become [5, 7], so each id is cleaned up once.
                _checkOutContract.CleanUpWeb(_fsList.Select(f => f.Id).Distinct().ToArray());
            }
            return Ok();
        }

        [Obsolete("Используй DisconnectCheckOut")]
        [HttpPost]
        [Route("disconnect-checkout")]
        public Microsoft.AspNetCore.Mvc.IActionResult DisconnectCheckOut([FromForm]int checkoutId, [FromForm]string dbName)
        {
            _checkOutContract.DisconnectCheckOut(checkoutId.ToString(), dbName);
            // Unlike the other actions, this one returns a body of true rather than an empty 200.
            return Ok(true);
        }

        private UserOutputDto GetCurrentUser()
        {
            try
            {
                // Takes only the first row. An empty result throws IndexOutOfRangeException, which
                // the catch below does not handle.
                var user = _metaDataSystem.GetUserInfo().ReadToEnumerable<UserOutputDto>(true).ToArray()[0];

                // The database name comes from the live connection, not from the user-info query.
                user.DbName = _connection.CurrentBase;
                return user;
            }
            catch (PdmException e)
            {
                // Code 100300 turns into a null user, and any other code is rethrown with its
                // original stack.
                if (e.ErrorCode == 100300) return null;
                else throw;
            }
        }
    }
}
