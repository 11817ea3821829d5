/*
 * Serves login, logout, session and current-user endpoints over one stateful backend connection
 * whose CurrentUser and CurrentBase record who is connected to which database. Login first picks a
 * session id. When the request items already hold a user and a session, it takes the database-only
 * path; otherwise it takes the credentials path. Both paths end by reading the connected user
 * through GetCurrentUser and returning a SessionOutputDto. GetCurrentUser is an endpoint and also
 * the helper the login paths use to learn the user id, while the org-structure and metadata
 * contracts supply user info, user properties and the role tree.
 */
using Welletec.Plm.AppServer.WebApi.Attributes;
using Welletec.Plm.Common.Mapping;
using Welletec.Plm.DataPacket;
using Asp.Versioning;
using System.Data;
using Microsoft.AspNetCore.Http;
using Microsoft.AspNetCore.Mvc;
using Microsoft.AspNetCore.Http.Features;
using System;
using System.Collections.Generic;
using Welletec.Plm.AppServer.WebApi.Controllers.Auth.Dto;
using Welletec.Plm.AppServer.WebApi.Extensions;
using Welletec.Plm.AppServer.Contracts.WorkFlow;
using Welletec.Plm.AppServer.WebApi.AppServerDTO;
using Welletec.Plm.AppServer.Contracts;
using Welletec.Plm.AppServer.Common;
using Microsoft.AspNetCore.Authentication;

namespace Welletec.Plm.AppServer.WebApi.Controllers.Auth
{
    [Tags("Auth")]
    [Route("api/Auth")]
    [ApiVersion("1.0")]
    public class AuthControllerV1 : ApiController
    {
        /// <summary>
        /// Backend connection: its CurrentUser and CurrentBase are what the login paths compare
        /// requests against, and what ConnectToDB and ConnectToDBEx change.
        /// </summary>
        private readonly IMainSystemConnectionContract _connection;
        private readonly IMetaDataContract _metaDataSystem;
        private readonly IOrgStructureContract _orgStructureSystem;
        /// <summary>
        /// Used only to find the default authenticate scheme that is announced when a login arrives
        /// without credentials.
        /// </summary>
        private readonly IAuthenticationSchemeProvider _authProvider;
        private readonly IEventHandlerContract _eventHandler;


        public AuthControllerV1(IOrgStructureContract orgStructureSystem, IMetaDataContract metaDataSystem, IMainSystemConnectionContract connection, IAuthenticationSchemeProvider authProvider, IEventHandlerContract eventHandler)
        {
            _connection = connection;
            _metaDataSystem = metaDataSystem;
            _orgStructureSystem = orgStructureSystem;
            _authProvider = authProvider;
            _eventHandler = eventHandler;
        }

        [LoodsmanAuthAnonymous]
        [TestCoverage("1.0", "2.0", "3.0")]
        [HttpGet("databases")]
        public IEnumerable<DatabaseOutputDto> GetDataBases()
        {
            // Both ref arguments start as DBNull.Value and are not read afterwards; only the
            // returned value is used, cast to string and split on commas, so "A,B" yields two
            // DTOs.
            object dbType = DBNull.Value;
            object guid = DBNull.Value;

            return ((string)_connection.GetDBList(ref dbType, ref guid))
                .Split(',')
                .Select(el => new DatabaseOutputDto(el));
        }

        [TestCoverage("1.0", "2.0", "3.0")]
        [HttpPost("login")]
        public async Task<ActionResult<SessionOutputDto>> Login(LoginInputDto inDto)
        {
            //NOTE: когда ASPNET перелогинивается, то заново из хранилища не подтягивает сессию и пользователя
            //NOTE: потому что отдельных зависимостей инжектить сюда нельзя нужно доставать из HttpContext.Items

            //NOTE: HttpContext - scoped и в нем лежат данные запроса, при этом он обращается к механизмам хранения request'а

            bool foundUser = HttpContext.Items.TryGetValue("OSA_Username", out var currentUser);
            // When both items are found and the database-name header has values, the header
            // replaces inDto.dbName; Single throws if the header carries more than one value.
            bool foundSession = HttpContext.Items.TryGetValue("OSA_Session", out var currentSession);


            //повторный запрос логина, скорее всего пройдет по сессии (в том числе другой) и пользователь БД (другой), инициатором будет AuthController
            //определяю уже по ключам контекста просто для логирования
            if (foundUser && foundSession && HttpContext.Request.Headers.TryGetValue("x-loodsman-db-name", out var databaseHeader) && databaseHeader.Any())
            {
                //Серверу не хватает какого то магического параметра DbType, делаю попытку подключения только с database
                inDto.dbName = databaseHeader.Single();
            }

            string sessionId;

            //ASPNET подкинул
            if (foundSession)
            {
                sessionId = (string)currentSession!;
            }
            //если ASPNET вернул пустое значение, то
            //подтягиваю ключ из заголовка, его инициирует WebClient
            else if (HttpContext.Request.Headers.TryGetValue("web-loodsman-session", out var sessionHeader) && sessionHeader.Any())
            {
                sessionId = sessionHeader.Single();
            }
            //если сессия не выставлена ASPNET'ом и клиент не проставлял в заголовках какой либо идентификатор,
            //подтягиваю актуальный для данного клиента
            else
            {
                // Last fallback is the ASP.NET Core session id, which needs session middleware
                // configured, because HttpContext.Session is unavailable without it.
                sessionId = HttpContext.Session.Id;
            }

            // With both items present, the user name comes from the items instead of the body, and
            // the overload that connects by database name only runs.
            if (foundUser && foundSession)
            {
                return HandleLogin(inDto.dbName, (string)currentUser!, sessionId);
            }

            return await HandleLogin(inDto, sessionId);
        }

        /// <summary>
        /// Credentials path, in order: challenge when nothing identifies the caller, then connect
        /// when the body's user differs from the connected one, otherwise reuse the live
        /// connection.
        /// </summary>
        private async Task<ActionResult<SessionOutputDto>> HandleLogin(LoginInputDto inDto, string sessionId)
        {

            //Нет сведений для логина, можно затребовать сессию по завовку
            if (string.IsNullOrWhiteSpace(inDto.username) &&
                string.IsNullOrWhiteSpace(inDto.password) &&
                !HttpContext.User.Identity!.IsAuthenticated)
            {
                
                // If there is no default scheme, the challenge is skipped and execution falls
                // through to the connect attempt with empty credentials.
                var scheme = await _authProvider.GetDefaultAuthenticateSchemeAsync();
                if (scheme is not null)
                {
                    // The header names the scheme so the client can retry with it, and the 401
                    // ends the request.
                    Response.Headers.Add("WWW-Authenticate", scheme.Name);
                    return Unauthorized();
                }
            }

            // The comparison ignores case, so a body user "ADMIN" against a connected "admin"
            // reuses the connection; a null username always reconnects.
            if (inDto.username == null || !string.Equals((string)_connection.CurrentUser, inDto.username, StringComparison.OrdinalIgnoreCase))
            {
                try
                {
                    //Или повторный запрос логина без данных для него или другая учетная запись
                    _connection.ConnectToDBEx(inDto.dbName, inDto.username, inDto.password);
                    // Read after connecting so that the returned id belongs to the newly connected
                    // user.
                    var currentUser = GetCurrentUser();

                    var sessionDto = new SessionOutputDto
                    {
                        SessionId = sessionId,
                        UserId = currentUser.id!.Value,
                        DbName = inDto.dbName,
                    };

                    return Ok(sessionDto);
                }
                catch (Exception ex)
                {
                    // Any exception in the try block, from connecting or from reading the user,
                    // becomes a 400 carrying the exception message.
                    return BadRequest(ex.Message);
                }
            }
            else
            {
                //все на месте (и БД и пользователь), не было повторного запроса или он был выполнен в параллели
                var user = GetCurrentUser();

                // No reconnect happens here, and DbName echoes the request rather than
                // _connection.CurrentBase.
                var session = new SessionOutputDto
                {
                    SessionId = sessionId,
                    UserId = user.id!.Value,
                    DbName = inDto.dbName,
                };

                return Ok(session);
            }
        }

        /// <summary>
        /// Логин с передачей строки подключения (имя пользователя можно пустым)
        /// </summary>
        private ActionResult<SessionOutputDto> HandleLogin(string database, string username, string sessionId)
        {
            // A blank user name from the items gets a 401 before any connection work.
            if (string.IsNullOrWhiteSpace(username))
            {
                return Unauthorized();
            }

            UserOutputDto currentUser = null;


            // A failure here is swallowed and leaves currentUser null, which CheckSessionUserDb
            // treats as not connected yet.
            try
            {
                currentUser = GetCurrentUser();
            }
            catch (Exception)
            {
                //нет пользователя - находимся на шаге
                //логина
            }

            //повтор запроса логина
            if (CheckSessionUserDb(database, username, currentUser, out var shouldCloseSession))
            {
                // The same user and database are already connected, so the existing user id is
                // returned without reconnecting.
                var session = new SessionOutputDto
                {
                    SessionId = sessionId,
                    UserId = currentUser.id!.Value,
                    DbName = database,
                };
                return Ok(session);
            }

            // The PdmException with code 207 is thrown outside the try below, so it leaves the
            // action instead of becoming a 400.
            if (shouldCloseSession)
            {
                //NOTE: бэк держит одну сессию на клиента (подключение к &db или &username)
                //если запрашиваемая инфа отличается от запрошенной ранее, то отмечаю, что клиент должен сам озаботиться закрытием сессии
                throw new PdmException(207, $"Невозможно сменить базу данных на [{database}]. Необходимо закрыть текущее соединение с [{_connection.CurrentBase}].");
            }

            try
            {
                // Connects with the database name only, so the id read next is whichever user this
                // connect makes current.
                _connection.ConnectToDB(database);
                //если подключение пройдет без исключения, должен обновиться _connection.CurrentUser
                currentUser = GetCurrentUser();

                var session = new SessionOutputDto
                {
                    SessionId = sessionId,
                    UserId = currentUser.id!.Value,
                    DbName = database,
                };
                return Ok(session);
            }
            catch (Exception ex)
            {
                return BadRequest(ex.Message);
            }
        }
        [TestCoverage("1.0", "2.0", "3.0")]
        [HttpPost("clone-session")]
        public string CloneSession()
        {
            return _connection.CloneSession();
        }

        [TestCoverage("1.0", "2.0", "3.0")]
        [HttpPost("impersonate")]
        public string Impersonate(ImpersonationInputDto inputDto)
        {
            return _connection.ImpersonateAs(inputDto.Username);
        }


        [TestCoverage("1.0", "2.0", "3.0")]
        [HttpPost("logout")]
        public void Logout()
        {
            // Closes the backend session, then deletes the default ASP.NET Core session cookie so
            // the next request starts a fresh session and Login's fallback gets a new Session.Id.
            _connection.CloseSession();
            Response.Cookies.Delete(".AspNetCore.Session");
        }

        [TestCoverage("1.0", "2.0", "3.0")]
        [HttpGet("current-user")]
        public UserOutputDto? GetCurrentUser()
        {
            try
            {

                // Takes the first row of the user-info result; an empty result throws
                // IndexOutOfRangeException, which the catch below does not handle.
                var currentUser = _metaDataSystem.GetUserInfo().ReadToEnumerable<UserOutputDto>(true).ToArray()[0];
                currentUser.DbName = _connection.CurrentBase;
                return currentUser;

            }
            catch (PdmException npde)
            {
                // Only code 100300 is turned into null; any other PdmException is rethrown with
                // its stack trace kept by the bare throw.
                if (npde.ErrorCode == 100300)
                {
                    return null;
                }
                else
                {
                    throw;
                }
            }
        }

        [TestCoverage("1.0", "2.0", "3.0")]
        [HttpGet("is-admin")]
        public bool IsAdmin()
        {
            // IsAdmin arrives as an object and is unboxed to int, so a non-int value throws
            // InvalidCastException, and only 1 counts as true.
            return (int)_connection.IsAdmin == 1;
        }

        [ApiExplorerSettings(IgnoreApi = true)]
        [Obsolete("Используй GetUserProperties")]
        [HttpGet("user-poperties")]
        public UserPropertiesDto GetUserProperties(int idUser)
        {
            IEnumerable<UserPropertiesDto> userPropertiesCollection = [];

            // The properties arrive as a byte array in the result's Value and are read through a
            // DataPacketReader that is disposed when the using block ends.
            using (var reader = new Welletec.Plm.DataPacket.DataPacketReader((byte[])_orgStructureSystem.GetUserProperties(idUser).Value))
            {
                userPropertiesCollection = reader.MapToEnumerable<UserPropertiesDto>();
            }

            // Returns the first mapped row; an empty packet throws IndexOutOfRangeException.
            return userPropertiesCollection.ToArray()[0];
        }

        [ApiExplorerSettings(IgnoreApi = true)]
        [Obsolete("Используй GetRoleTree")]
        [HttpGet("department-tree")]
        public DepartmentTreeDto[] GetDepartmentTree(int idUser)
        {
            // Maps the role-tree result's Value through the inherited Mapper into
            // DepartmentTreeDto rows.
            return Mapper<DepartmentTreeDto>(_orgStructureSystem.GetRoleTree(5).Value).ToArray();
        }

        /// <summary>
        /// Returns true only when a user was read and both the connected user and the connected
        /// database match the request, ignoring case. The flag is set on a mismatch where the
        /// connection already has a value: connected to DB1 as the same user, asking for db1 gives
        /// true, while asking for DB2 gives false with the flag set. A null current user returns
        /// false with the flag clear, so the caller connects.
        /// </summary>
        private bool CheckSessionUserDb(string database, string username, UserOutputDto currentUser, out bool shouldCloseSession)
        {
            shouldCloseSession = false;

            if (currentUser is null)
            {
                return false;
            }

            if (!string.Equals((string)_connection.CurrentUser, username, StringComparison.OrdinalIgnoreCase))
            {
                // A null CurrentUser lets the caller connect instead of being forced to close
                // first.
                if (_connection.CurrentUser is not null)
                {
                    shouldCloseSession = true;
                }

                return false;
            }

            if (!string.Equals(_connection.CurrentBase, database, StringComparison.OrdinalIgnoreCase))
            {
                if (_connection.CurrentBase is not null)
                {
                    shouldCloseSession = true;
                }

                return false;
            }

            return true;
        }
    }
}
