using Welletec.Plm.AppServer.Contracts;
using Welletec.Plm.AppServer.WebApi.Attributes;
using Welletec.Plm.AppServer.WebApi.DTO.DigitalSignature;
using Welletec.Plm.AppServer.WebApi.Entities;
using Welletec.Plm.AppServer.WebApi.Enums;
using Welletec.Plm.AppServer.WebApi.Extensions;
using Asp.Versioning;
using Microsoft.AspNetCore.Mvc;

namespace Welletec.Plm.AppServer.WebApi.Controllers.NewVersions
{
    /// <summary>
    /// The version segment is part of the route, so these actions answer only under the 2.0 path.
    /// </summary>
    [Route("api/v{version:apiVersion}/[controller]")]
    [ApiController]
    [ApiVersion("2.0")]
    public sealed class DigitalSignatureController : ApiController
    {
        private readonly IDigitalSignatureContract _digitalSignatureSystem;

        /// <summary>
        /// Конструктор класса <see cref="DigitalSignatureController"/>.
        /// </summary>
        /// <param name="digitalSignatureSystem">Система для работы с цифровыми подписями.</param>
        /// <exception cref="ArgumentNullException">Генерируется в случае, если отсутствует внедрение <see cref="IDigitalSignatureContract"/>.</exception>
        public DigitalSignatureController(IDigitalSignatureContract digitalSignatureSystem)
        {
            // Fails at construction when no contract is injected, so the actions can use the field
            // without a null check.
            _digitalSignatureSystem = digitalSignatureSystem ?? throw new ArgumentNullException(nameof(digitalSignatureSystem));
        }

        /// <summary>
        /// Поставить на объект простую подпись.
        /// </summary>
        /// <param name="id">Идентификатор версии объекта.</param>
        /// <param name="item">Роль подписанта.</param>
        [HttpPost("objects/{id:int}/simple-sign")]
        public IActionResult SignObjectSimple(int id, [FromBody] SignObjectSimpleDto item)
        {
            // All signing endpoints pass false as the last argument to the contract. This
            // controller has no route that sends true.
            _digitalSignatureSystem.SignObjectSimple(id, item.SignRoleName, false);
            return Ok();
        }

        /// <summary>
        /// Поставить на файл простую подпись.
        /// </summary>
        /// <param name="id">Идентификатор объекта с файлом.</param>
        /// <param name="name">Имя файла.</param>
        /// <param name="item">Дополнительная информация.</param>
        [HttpPost("documents/{id:int}/files/{name}/simple-sign")]
        public IActionResult SignFileSimple(int id, [FromRoute] string name, [FromBody] SignFileSimpleDto item)
        {
            // The working directory path comes from the body and the file name from the route.
            // Both go to the contract unchanged.
            _digitalSignatureSystem.SignFileSimple(id, name, item.DirectoryPath, item.SignRoleName, false);
            return Ok();
        }

        /// <summary>
        /// Поставить на объект усиленную подпись.
        /// </summary>
        /// <param name="id">Идентификатор версии объекта.</param>
        /// <param name="item">Дополнительная информация.</param>
        [HttpPost("objects/{id:int}/strong-sign")]
        public IActionResult SignObjectStrong(int id, [FromBody] SignObjectStrongDto item)
        {
            // The prepared signature body is passed through without checks in this controller.
            // Verification is left to the contract.
            _digitalSignatureSystem.SignObjectStrong(id, item.SignBody, item.SignRoleName, false);
            return Ok();
        }

        /// <summary>
        /// Поставить на файл усиленную подпись.
        /// </summary>
        /// <param name="id">Идентификатор файла.</param>
        /// <param name="item">Дополнительная информация.</param>
        [HttpPost("files/{id:int}/strong-sign")]
        public IActionResult SignFileStrong(int id, [FromBody] SignFileStrongDto item)
        {
            _digitalSignatureSystem.SignFileStrong(id, item.SignBody, item.SignRoleName, false);
            return Ok();
        }       

        /// <summary>
        /// Проверить слабую подпись файла.
        /// </summary>
        /// <param name="id">Идентификатор объекта.</param>
        /// <param name="name">Имя файла.</param>
        /// <param name="directoryPath">Полный путь к рабочей папке.</param>
        /// <returns>
        /// <c>true</c> - подпись действительна.
        /// <c>false</c> - подпись недействительна.
        /// </returns>
        [HttpGet("documents/{id:int}/files/{name}/check-simple-sign")]
        public ActionResult<bool> CheckFileSignSimple(int id, [FromRoute] string name, string directoryPath)
        {
            // The directory path binds from the query string. When it is absent, it reaches the
            // contract as null.
            var result = _digitalSignatureSystem.CheckFileSignSimple(id, name, directoryPath);
            // Only a result of exactly 1 counts as a valid signature. Zero, negative and any other
            // value all map to false, so a new success code from the contract would read as
            // invalid here.
            return Ok(result == 1);
        }

        /// <summary>
        /// Проверить подписи файла.
        /// </summary>
        /// <param name="id">Идентификатор объекта.</param>
        /// <param name="name">Имя файла.</param>
        /// <param name="directoryPath">Полный путь к рабочей папке.</param>
        /// <param name="options">Параметры проверки усиленных подписей.</param>
        /// <param name="revocationMode">Режим отзыва при проверке усиленных подписей.</param>
        /// <param name="revocationFlag">Режим проверки отзыва усиленных подписей.</param>
        /// <param name="verificationFlags">Актуальность ЭД (проверка подлинности) при проверке усиленных подписей.</param>
        /// <remarks>
        /// Описание параметров проверки усиленных подписей: <br/>
        /// https://docs.microsoft.com/en-us/dotnet/api/system.security.cryptography.cmsignercheckstrongOptions?view=net-5.0 <br/>
        /// Описание параметров проверки отзыва усиленных подписей: <br/>
        /// https://docs.microsoft.com/en-us/dotnet/api/system.security.cryptography.x509certificates.x509chainpolicy?view=net-5.0 <br/>
        /// Описание параметров отзыва усиленных подписей: <br/>
        /// https://docs.microsoft.com/en-us/dotnet/api/system.security.cryptography.x509certificates.x509revocationflag?view=net-5.0 <br/>
        /// Описание параметров проверки подлинности усиленных подписей: <br/>
        /// https://docs.microsoft.com/en-us/dotnet/api/system.security.cryptography.x509certificates.x509verificationflags?view=net-5.0
        /// </remarks>
        [HttpGet("documents/{id:int}/files/{name}/check-signs")]
        [ProducesResponseType(typeof(IEnumerable<SignInfoDto>), Constant.ResponseResults.Code200OK)]
        [ProducesResponseType(typeof(string), Constant.ResponseResults.Code422UnprocessableEntity)]
        public ActionResult<IEnumerable<SignInfoDto>> CheckFileSign(
            int id,
            [FromRoute] string name,
            string directoryPath,
            [SwaggerFlags(typeof(CheckStrongSignOptions))] int options,
            CheckStrongSignRevocationModes revocationMode,
            CheckStrongSignRevocationFlags revocationFlag,
            [SwaggerFlags(typeof(CheckStrongSignVerificationFlags))] int verificationFlags
            )
        {
            // The query value arrives as a raw int, so the cast to the flags enum accepts any bit
            // pattern. The check has to run before the value reaches the contract. The checks run
            // in parameter order, and only the first failing one is reported in the 422 body.
            var checkResult = EnumValidator.CheckFlags((CheckStrongSignOptions)options);
            if (checkResult.IsFailure)
            {
                return UnprocessableEntity(checkResult.Error);
            }

            // Model binding can put an undefined numeric value into an enum parameter, so the
            // enums are checked as well as the flag sets.
            checkResult = EnumValidator.CheckEnum(revocationMode);
            if (checkResult.IsFailure)
            {
                return UnprocessableEntity(checkResult.Error);
            }

            checkResult = EnumValidator.CheckEnum(revocationFlag);
            if (checkResult.IsFailure)
            {
                return UnprocessableEntity(checkResult.Error);
            }

            checkResult = EnumValidator.CheckFlags((CheckStrongSignVerificationFlags)verificationFlags);
            if (checkResult.IsFailure)
            {
                return UnprocessableEntity(checkResult.Error);
            }


            // Options and verification flags go on as the original ints, and the enums are cast
            // back to int. The contract receives exactly the numbers the client sent once they
            // pass validation.
            var items = _digitalSignatureSystem.CheckFileSign(id, name, directoryPath, options, (int)revocationMode, (int)revocationFlag, verificationFlags)
                .ReadToEnumerable<SignInfoDto>()
                .ToList();
            return Ok(items);
        }

        /// <summary>
        /// Проверить слабую подпись объекта.
        /// </summary>
        /// <param name="id">Идентификатор объекта.</param>
        /// <returns>
        /// <c>true</c> - подпись действительна.
        /// <c>false</c> - подпись недействительна.
        /// </returns>
        [HttpGet("objects/{id:int}/check-simple-sign")]
        public ActionResult<bool> CheckObjectSignSimple(int id)
        {
            var result = _digitalSignatureSystem.CheckObjectSignSimple(id);
            // Same mapping as for files: true only when the contract returns exactly 1.
            return Ok(result == 1);
        }

        /// <summary>
        /// Проверить усиленные подписи объекта.
        /// </summary>
        /// <param name="id">Идентификатор объекта.</param>
        /// <param name="options">Параметры проверки усиленных подписей.</param>
        /// <param name="revocationMode">Режим отзыва при проверке усиленных подписей.</param>
        /// <param name="revocationFlag">Режим проверки отзыва усиленных подписей.</param>
        /// <param name="verificationFlags">Актуальность ЭД (проверка подлинности) при проверке усиленных подписей.</param>
        /// <remarks>
        /// Описание параметров проверки усиленных подписей: <br/>
        /// https://docs.microsoft.com/en-us/dotnet/api/system.security.cryptography.cmsignercheckstrongOptions?view=net-5.0 <br/>
        /// Описание параметров проверки отзыва усиленных подписей: <br/>
        /// https://docs.microsoft.com/en-us/dotnet/api/system.security.cryptography.x509certificates.x509chainpolicy?view=net-5.0 <br/>
        /// Описание параметров отзыва усиленных подписей: <br/>
        /// https://docs.microsoft.com/en-us/dotnet/api/system.security.cryptography.x509certificates.x509revocationflag?view=net-5.0 <br/>
        /// Описание параметров проверки подлинности усиленных подписей: <br/>
        /// https://docs.microsoft.com/en-us/dotnet/api/system.security.cryptography.x509certificates.x509verificationflags?view=net-5.0
        /// </remarks>
        [HttpGet("objects/{id:int}/check-signs")]
        [ProducesResponseType(typeof(IEnumerable<SignInfoDto>), Constant.ResponseResults.Code200OK)]
        [ProducesResponseType(typeof(string), Constant.ResponseResults.Code422UnprocessableEntity)]
        public ActionResult<IEnumerable<SignInfoDto>> CheckObjectSign(
            int id,
            [SwaggerFlags(typeof(CheckStrongSignOptions))] int options,
            CheckStrongSignRevocationModes revocationMode,
            CheckStrongSignRevocationFlags revocationFlag,
            [SwaggerFlags(typeof(CheckStrongSignVerificationFlags))] int verificationFlags
            )
        {
            // The same four checks as for files, in the same order. The two methods must accept
            // the same inputs, so change them together.
            var checkResult = EnumValidator.CheckFlags((CheckStrongSignOptions)options);
            if (checkResult.IsFailure)
            {
                return UnprocessableEntity(checkResult.Error);
            }

            checkResult = EnumValidator.CheckEnum(revocationMode);
            if (checkResult.IsFailure)
            {
                return UnprocessableEntity(checkResult.Error);
            }

            checkResult = EnumValidator.CheckEnum(revocationFlag);
            if (checkResult.IsFailure)
            {
                return UnprocessableEntity(checkResult.Error);
            }

            checkResult = EnumValidator.CheckFlags((CheckStrongSignVerificationFlags)verificationFlags);
            if (checkResult.IsFailure)
            {
                return UnprocessableEntity(checkResult.Error);
            }

            // Raw ints are forwarded here as well. The result is materialised with ToList so
            // reading finishes before the response is written.
            var items = _digitalSignatureSystem.CheckObjectSign(id, options, (int)revocationMode, (int)revocationFlag, verificationFlags)
                .ReadToEnumerable<SignInfoDto>()
                .ToList();
            return Ok(items);
        }

        /// <summary>
        /// Получить список ролей подписанта для текущего пользователя.
        /// </summary>
        [HttpGet("users/current/sign-roles")]
        public ActionResult<IEnumerable<SignRoleDto>> GetSignRolesByCurrentUser()
        {
            // The contract takes no user argument, so the roles are those of the caller as the
            // contract resolves them.
            var items = _digitalSignatureSystem.GetSignRolesByUser()
                .ReadToEnumerable<SignRoleDto>()
                .SetAlphaChannel(dto => dto.Icon)
                .ToList();
            return Ok(items);
        }

        /// <summary>
        /// Получить список пользователей, которые подписывали файл.
        /// </summary>
        /// <param name="id">Идентификатор файла.</param>
        [HttpGet("files/{id:int}/signer-users")]
        public ActionResult<IEnumerable<SignerUserDto>> GetFileSigners(int id)
        {
            var items = _digitalSignatureSystem
                .GetFileSigners(id)
                .ReadToEnumerable<SignerUserDto>()
                .ToList();
            return Ok(items);
        }

        /// <summary>
        /// Получить список пользователей, которые подписывали объект.
        /// </summary>
        /// <param name="id">Идентификатор версии объекта.</param>
        [HttpGet("objects/{id:int}/signer-users")]
        public ActionResult<IEnumerable<SignerUserDto>> GetObjectSigners(int id)
        {
            var items = _digitalSignatureSystem
                .GetObjectSigners(id)
                .ReadToEnumerable<SignerUserDto>()
                .ToList();
            return Ok(items);
        }

        /// <summary>
        /// Получить список ролей подписанта.
        /// </summary>
        [HttpGet("sign-roles")]
        public ActionResult<IEnumerable<SignRoleDto>> GetSignRoles()
        {
            var items = _digitalSignatureSystem.GetSignRoles()
                .ReadToEnumerable<SignRoleDto>()
                .ToList();
            return Ok(items);
        }

        /// <summary>
        /// Получить информацию о подписях файла.
        /// </summary>
        /// <param name="id">Идентификатор файла.</param>
        [HttpGet("files/{id:int}/signs")]
        public ActionResult<IEnumerable<FileSignDto>> GetFileSigns(int id)
        {
            var items = _digitalSignatureSystem
                .GetFileSigns(id)
                .ReadToEnumerable<FileSignDto>()
                .ToList();
            return Ok(items);
        }

        /// <summary>
        /// Получить объект, доступный для подписи.
        /// </summary>
        /// <param name="id">Идентификатор версии объекта.</param>
        /// <param name="signContentVersion">Версия алгоритма.</param>
        [HttpGet("objects/{id:int}/sign-content")]
        [ProducesResponseType(typeof(GetObjectOutputDto), Constant.ResponseResults.Code200OK)]
        [ProducesResponseType(typeof(string), Constant.ResponseResults.Code422UnprocessableEntity)]
        public ActionResult<GetObjectOutputDto> GetObject(int id, SignContentVersions signContentVersion)
        {
            // Rejects undefined numeric values of the version with 422 before the shared lookup
            // runs.
            var checkResult = EnumValidator.CheckEnum(signContentVersion);
            if (checkResult.IsFailure)
            {
                return UnprocessableEntity(checkResult.Error);
            }
            // Lookup by version id: the three name parts are passed as null explicitly, so only
            // versionId identifies the object.
            var item = GetObject(typeName: null, productName: null, version: null, versionId: id, signContentVersion: signContentVersion);
            return Ok(item);
        }


        /// <summary>
        /// Получить объект, доступный для подписи.
        /// </summary>
        /// <param name="typeName">Наименование типа объекта.</param>
        /// <param name="productName">Обозначение объекта.</param>
        /// <param name="objectVersion">Версия объекта.</param>
        /// <param name="signContentVersion">Версия алгоритма.</param>
        [HttpGet("objects/{typeName}:{productName}:{objectVersion}/sign-content")]
        [ProducesResponseType(typeof(GetObjectOutputDto), Constant.ResponseResults.Code200OK)]
        [ProducesResponseType(typeof(string), Constant.ResponseResults.Code422UnprocessableEntity)]
        public ActionResult<GetObjectOutputDto> GetObject(
            [FromRoute] string typeName,
            [FromRoute] string productName,
            [FromRoute] string objectVersion,
            SignContentVersions signContentVersion)
        {
            var checkResult = EnumValidator.CheckEnum(signContentVersion);
            if (checkResult.IsFailure)
            {
                return UnprocessableEntity(checkResult.Error);
            }
            // Lookup by type, designation and version: versionId is passed as 0, the same value as
            // the private default, so only the three route parts identify the object.
            var item = GetObject(typeName: typeName, productName: productName, version: objectVersion, versionId: 0, signContentVersion: signContentVersion);
            return Ok(item);
        }

        /// <summary>
        /// Shared lookup for both sign-content routes. The caller passes either a version id or a
        /// type, designation and version triple, and every argument is given by name, so the
        /// parameter order here can change without touching the callers.
        /// </summary>
        private GetObjectOutputDto GetObject(SignContentVersions signContentVersion,
            string? typeName = null,
            string? productName = null,
            string? version = null,
            int versionId = 0)
        {
            var checkResult = EnumValidator.CheckEnum(signContentVersion);
            if (checkResult.IsFailure)
            {
                // This method returns the DTO itself, not an ActionResult, so an invalid version
                // can only be reported by throwing. Both public overloads check the same value
                // first and answer 422, so this branch is reached only when the method is called
                // without that check.
                throw new InvalidDataException(checkResult.Error);
            }
            var items = _digitalSignatureSystem
                .GetObject(typeName: typeName, productName: productName, version: version, versionId: versionId, signContentVersion: (int)signContentVersion)
                .ReadToEnumerable<GetObjectOutputDto>()
                .ToList();
            // Zero rows and more than one row both end here as an exception rather than a 404 or
            // 422, so callers of either public GetObject overload never see an empty or ambiguous
            // result. The message text is returned as is, so keep it in the language of the other
            // messages if it is changed.
            if (items.Count != 1)
            {
                throw new InvalidOperationException("Ожидался возврат одного единственного элемента");
            }

            return items.Single();
        }

        /// <summary>
        /// Получить информацию о доступных ролях пользователя.
        /// </summary>
        /// <param name="login">Логин пользователя.</param>
        /// <param name="typeName">Тип объекта.</param>
        /// <param name="stateName">Жизненный цикл объекта.</param>
        [HttpGet("users/{login}/allowed-sign-roles")]
        public ActionResult<IEnumerable<SignRoleFromUserDto>> GetAllowedSignRoles(
            [FromRoute] string login,
            string typeName,
            string stateName)
        {
            // The login comes from the route, and the type and state names come from the query.
            // All three are passed by name.
            var items = _digitalSignatureSystem
                .GetAllowedSignRoles(login: login, typeName: typeName, stateName: stateName)
                .ReadToEnumerable<SignRoleFromUserDto>()
                .ToList();
            return Ok(items);
        }

        /// <summary>
        /// Получить информацию о подписи объектов.
        /// </summary>
        /// <param name="versionIds">Идентификаторы версий объектов.</param>
        [HttpGet("objects/signs")]
        public ActionResult<IEnumerable<ObjectSignInfoDto>> GetInfoAboutSignForObjects([FromQuery] int[] versionIds)
        {
            // The ids bind from repeated query keys. An absent key gives an empty array, which is
            // passed to the contract unchanged.
            var items = _digitalSignatureSystem
                .GetInfoAboutSignForObjects(versionIds)
                .ReadToEnumerable<ObjectSignInfoDto>()
                .ToList();
            return Ok(items);
        }

        /// <summary>
        /// Загрузить усиленную подпись для объекта.
        /// </summary>
        /// <param name="id">Идентификатор объекта.</param>
        /// <param name="item">Бинарное тело подписи.</param>
        [HttpPost("objects/{id:int}/load-strong-sign")]
        public IActionResult LoadStrongObjectSign(int id, [FromBody] LoadStrongObjectSignDto item)
        {
            // The sign version enum is sent to the contract as its underlying int. Reordering or
            // renumbering that enum changes what is stored.
            _digitalSignatureSystem.LoadStrongObjectSign(id, (int)item.SignVersion, item.SignBody);
            return Ok();
        }

        /// <summary>
        /// Загрузить простую подпись для объекта.
        /// </summary>
        /// <param name="id">Идентификатор объекта.</param>
        /// <param name="item">Бинарное тело подписи вместе с информацией о подписанте.</param>
        [HttpPost("objects/{id:int}/load-simple-sign")]
        public IActionResult LoadSimpleObjectSign(int id, [FromBody] LoadSimpleObjectSignDto item)
        {
            // Signers come from the body together with the signature. The controller passes them
            // on as received, including null or empty.
            _digitalSignatureSystem.LoadSimpleObjectSign(id, (int)item.SignVersion, item.SignBody, item.Signers);
            return Ok();
        }

        /// <summary>
        /// Загрузить усиленную подпись для файла.
        /// </summary>
        /// <param name="id">Идентификатор файла.</param>
        /// <param name="item">Бинарное тело подписи.</param>
        [HttpPost("files/{id:int}/load-strong-sign")]
        public IActionResult LoadStrongFileSign(int id, [FromBody] LoadStrongFileSignDto item)
        {
            // Uses the same int conversion of SignVersion as the object upload.
            _digitalSignatureSystem.LoadStrongFileSign(id, (int)item.SignVersion, item.SignBody);
            return Ok();
        }

        /// <summary>
        /// Загрузить простую подпись для файла.
        /// </summary>
        /// <param name="id">Идентификатор файла.</param>
        /// <param name="item">Бинарное тело подписи вместе с информацией о подписанте.</param>
        [HttpPost("files/{id:int}/load-simple-sign")]
        public IActionResult LoadSimpleFileSign(int id, [FromBody] LoadSimpleFileSignDto item)
        {
            // Signers are forwarded unchanged, the same as for the simple object upload.
            _digitalSignatureSystem.LoadSimpleFileSign(id, (int)item.SignVersion, item.SignBody, item.Signers);
            return Ok();
        }
    }
}
