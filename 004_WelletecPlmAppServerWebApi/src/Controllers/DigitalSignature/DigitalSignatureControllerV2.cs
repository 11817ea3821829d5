using Welletec.Plm.AppServer.WebApi.DTO.DigitalSignature;
using Welletec.Plm.AppServer.WebApi.Extensions;
using Asp.Versioning;
using Microsoft.AspNetCore.Http;
using Microsoft.AspNetCore.Http.Extensions;
using Microsoft.AspNetCore.Mvc;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Welletec.Plm.AppServer.Contracts;
using Welletec.Plm.AppServer.WebApi.Attributes;
using Welletec.Plm.AppServer.WebApi.Entities;
using Welletec.Plm.AppServer.WebApi.Enums;

namespace Welletec.Plm.AppServer.WebApi.Controllers.DigitalSignature
{
    /// <summary>
    /// API для взаимодействия с электронной подписью
    /// </summary>
    [Tags("DigitalSignature")]
    [Route("api/v{version:apiVersion}/DigitalSignature")]
    [ApiVersion("2.0")]
    public class DigitalSignatureControllerV2 : ApiController
    {
        /// <summary>
        /// Both contracts are set once in the constructor and never reassigned. _cryptoSignSystem
        /// is held but not called by any action of this controller.
        /// </summary>
        protected readonly IDigitalSignatureContract _digitalSignatureSystem;
        protected readonly ICryptoSignContract _cryptoSignSystem;

        public DigitalSignatureControllerV2(
            IDigitalSignatureContract digitalSignatureSystem,
            ICryptoSignContract cryptoSignSystem)
        {
            // The null checks fail at construction, so the actions never dereference a missing
            // contract.
            _digitalSignatureSystem = digitalSignatureSystem ?? throw new ArgumentNullException(nameof(digitalSignatureSystem));
            _cryptoSignSystem = cryptoSignSystem ?? throw new ArgumentNullException(nameof(cryptoSignSystem));
        }

        /// <summary>
        /// Подписать объект в слое Simple.
        /// </summary>
        /// <param name="id">Идентификатор версии объекта.</param>
        /// <param name="item">Настройки метода</param>
        /// <response code="200">Подписание успешно выполнено</response>
        /// <response code="404">Объект не найден</response>
        /// <response code="500">Внутренняя ошибка сервера</response>
        [TestCoverage("2.0", "3.0")]
        [HttpPost("objects/{id:int}/simple-sign")]
        public IActionResult SignObjectSimple(
            int id,
            SignObjectSimpleDto item
        )
        {
            // The last argument is always false from this endpoint. The same holds for the other
            // three sign endpoints.
            _digitalSignatureSystem.SignObjectSimple(id, item.SignRoleName, false);
            return Ok();
        }

        /// <summary>
        /// Подписать файл в слое Simple.
        /// </summary>
        /// <param name="id">Идентификатор записи о файле в БД.</param>
        /// <param name="name">Имя файла.</param>
        /// <param name="item">Настройки метода</param>
        /// <response code="200">Подписание успешно выполнено</response>
        /// <response code="404">Файл не найден</response>
        /// <response code="500">Внутренняя ошибка сервера</response>
        [TestCoverage("2.0", "3.0")]
        [HttpPost("documents/{id:int}/files/{name}/simple-sign")]
        public IActionResult SignFileSimple(
            int id,
            [FromRoute] string name,
            SignFileSimpleDto item
        )
        {
            // The file is located by record id, route name and DirectoryPath together. The last
            // argument is always false from this endpoint.
            _digitalSignatureSystem.SignFileSimple(id, name, item.DirectoryPath, item.SignRoleName, false);
            return Ok();
        }

        /// <summary>
        /// Подписать объект в слое Strong.
        /// </summary>
        /// <param name="id">Идентификатор версии объекта.</param>
        /// <param name="item">Настройки метода</param>
        /// <response code="200">Подписание успешно выполнено</response>
        /// <response code="404">Объект или сертификат не найдены</response>
        /// <response code="500">Внутренняя ошибка сервера</response>
        [TestCoverage("2.0", "3.0")]
        [HttpPost("objects/{id:int}/strong-sign")]
        public IActionResult SignObjectStrong(
            int id,
            SignObjectStrongDto item
        )
        {
            // SignBody is forwarded unchanged alongside the role name. The last argument is always
            // false here.
            _digitalSignatureSystem.SignObjectStrong(id, item.SignBody, item.SignRoleName, false);
            return Ok();
        }

        /// <summary>
        /// Подписать файл в слое Strong.
        /// </summary>
        /// <param name="id">Идентификатор записи о файле в БД.</param>
        /// <param name="item">Настройки метода</param>
        /// <response code="200">Подписание успешно выполнено</response>
        /// <response code="404">Файл или сертификат не найдены</response>
        /// <response code="500">Внутренняя ошибка сервера</response>
        [TestCoverage("2.0", "3.0")]
        [HttpPost("files/{id:int}/strong-sign")]
        public IActionResult SignFileStrong(
            int id,
            SignFileStrongDto item
        )
        {
            // This route addresses the file record directly by id, without a document path or file
            // name. The last argument is always false.
            _digitalSignatureSystem.SignFileStrong(id, item.SignBody, item.SignRoleName, false);
            return Ok();
        }


        /// <summary>
        /// Проверить файл в слое Simple.
        /// </summary>
        /// <remarks>При проверке записей CADObject и File будут вызваны соответствующие события PLM, что в некоторых случаях может повлиять на проверяемые данные.</remarks>
        /// <param name="id">Идентификатор записи о файле из результатов получения подписи.</param>
        /// <param name="name">Имя файла.</param>
        /// <param name="directoryPath">Путь к каталогу с подписями.</param>
        /// <response code="200">Проверка успешно выполнена.</response>
        /// <response code="404">Файл не найден</response>
        /// <response code="500">Внутренняя ошибка сервера</response>
        [TestCoverage("2.0", "3.0")]
        [HttpGet("documents/{id:int}/files/{name}/check-simple-sign")]
        public ActionResult<bool> CheckFileSignSimple(int id, [FromRoute] string name, string directoryPath)
        {
            var result = _digitalSignatureSystem.CheckFileSignSimple(id, name, directoryPath);
            // Only the value 1 maps to true. Zero and any other code the contract returns both
            // come back as false.
            return Ok(result == 1);   // В БД True = 1
        }

        /// <summary>
        /// Получить информацию о результатах проверки подписей файла в слое Strong.
        /// </summary>
        /// <remarks>При проверке записей CADObject и File будут вызваны соответствующие события PLM, что в некоторых случаях может повлиять на проверяемые данные.</remarks>
        /// <param name="id">Идентификатор записи о файле из результатов получения подписи.</param>
        /// <param name="name">Имя файла.</param>
        /// <param name="directoryPath">Путь к каталогу с подписями.</param>
        /// <param name="options">Флаги, задающие набор дополнительных данных для возврата.Если параметр передан со значением Options.None, то метод вернет только сам факт совпадения подписанного и текущего файлов (0 - полное совпадение, 1 - подпись отсутствует, 2 - зафиксирована порча файла).</param>
        /// <param name="revocationMode">Режим проверки статуса отзыва сертификата.</param>
        /// <param name="revocationFlag">Режим выполнения проверки по сертификату.</param>
        /// <param name="verificationFlags">Флаги, задающие ограничения для выполнения проверки подписи(policy patterns для OID).Если параметр почищен со значением VerificationFlags.None, то будут использованы значения по умолчанию.</param>
        /// <response code="200">Проверка успешно выполнена.</response>
        /// <response code="404">Файл не найден</response>
        /// <response code="500">Внутренняя ошибка сервера</response>
        [TestCoverage("2.0", "3.0")]
        [ProducesResponseType<IEnumerable<SignInfoDto>>(200)]
        [ProducesResponseType<string>(422)]
        [HttpGet("documents/{id:int}/files/{name}/check-signs")]
        public ActionResult<IEnumerable<SignInfoDto>> CheckFileSign(
            int id,
            [FromRoute] string name,
            string directoryPath,
            [SwaggerFlags(typeof(CheckStrongSignOptions))] int options,
            CheckStrongSignRevocationModes revocationMode,
            CheckStrongSignRevocationFlags revocationFlag,
            [SwaggerFlags(typeof(CheckStrongSignVerificationFlags))] int verificationFlags)
        {
            // Валидация входных параметров
            var checkStrongSignOptionsEnumResult = EnumValidator.CheckFlags<CheckStrongSignOptions>((CheckStrongSignOptions)options);
            // A C# cast accepts any int, so options is only a CheckStrongSignOptions value after
            // this flags check. The four checks run in order, and only the first failure is
            // reported.
            if (checkStrongSignOptionsEnumResult.IsFailure)
            {
                // A failed check returns 422 with the validator's message as its body, matching
                // the declared string response for 422.
                return UnprocessableEntity(checkStrongSignOptionsEnumResult.Error);
            }
            // Revocation mode and revocation flag are single values, so they get CheckEnum rather
            // than CheckFlags.
            var checkStrongSignRevocationModesEnumResult = EnumValidator.CheckEnum(revocationMode);
            if (checkStrongSignRevocationModesEnumResult.IsFailure)
            {
                return UnprocessableEntity(checkStrongSignRevocationModesEnumResult.Error);
            }
            var checkStrongSignRevocationFlagsEnumResult = EnumValidator.CheckEnum(revocationFlag);
            if (checkStrongSignRevocationFlagsEnumResult.IsFailure)
            {
                return UnprocessableEntity(checkStrongSignRevocationFlagsEnumResult.Error);
            }
            // verificationFlags is checked as a flag combination, but it is forwarded below as the
            // original int, not as the cast value.
            var checkStrongSignVerificationFlagsEnumResult = EnumValidator.CheckFlags<CheckStrongSignVerificationFlags>((CheckStrongSignVerificationFlags)verificationFlags);
            if (checkStrongSignVerificationFlagsEnumResult.IsFailure)
            {
                return UnprocessableEntity(checkStrongSignVerificationFlagsEnumResult.Error);
            }

            // The contract receives plain ints, including the enum values cast back. ToList reads
            // every row inside the action, so a failure while reading surfaces here rather than
            // during response serialization.
            var result = _digitalSignatureSystem.CheckFileSign(
                id,
                name,
                directoryPath,
                options,
                (int)revocationMode,
                (int)revocationFlag,
                verificationFlags
                ).ReadToEnumerable<SignInfoDto>()
                .ToList();

            // If the contract yields no rows, the response is 200 with an empty list.
            return Ok(result);
        }

        /// <summary>
        /// Получить информацию о положительном результате проверки подписи в слое Simple.
        /// </summary>
        /// <param name="id">Идентификатор версии объекта.</param>
        /// <response code="200">Проверка успешно выполнена.</response>
        /// <response code="404">Объект не найден</response>
        /// <response code="500">Внутренняя ошибка сервера</response>
        [TestCoverage("2.0", "3.0")]
        [HttpGet("objects/{id:int}/check-simple-sign")]
        public ActionResult<bool> CheckObjectSignSimple(int id)
        {
            var result = _digitalSignatureSystem.CheckObjectSignSimple(id);
            // Only the value 1 maps to true. Any other returned value gives false.
            return Ok(result == 1);   // В БД True = 1
        }

        /// <summary>
        /// Получить информацию о результатах проверки подписей в слое Strong.
        /// </summary>
        /// <remarks>При проверке записей CADObject и File будут вызваны соответствующие события PLM, что в некоторых случаях может повлиять на проверяемые данные.</remarks>
        /// <param name="id">Идентификатор версии объекта.</param>
        /// <param name="options">Флаги, задающие набор дополнительных данных для возврата.Если параметр передан со значением Options.None, то метод вернет только сам факт совпадения подписанного и текущего файлов (0 - полное совпадение, 1 - подпись отсутствует, 2 - зафиксирована порча файла).</param>
        /// <param name="revocationMode">Режим проверки статуса отзыва сертификата.</param>
        /// <param name="revocationFlag">Режим выполнения проверки по сертификату.</param>
        /// <param name="verificationFlags">Флаги, задающие ограничения для выполнения проверки подписи (policy patterns для OID). Если параметр почищен со значением VerificationFlags.None, то будут использованы значения по умолчанию.</param>
        /// <response code="200">Проверка успешно выполнена.</response>
        /// <response code="404">Объект не найден</response>
        /// <response code="500">Внутренняя ошибка сервера</response>
        [TestCoverage("2.0", "3.0")]
        [ProducesResponseType<IEnumerable<SignInfoDto>>(200)]
        [ProducesResponseType<string>(422)]
        [HttpGet("objects/{id:int}/check-signs")]
        public ActionResult<IEnumerable<SignInfoDto>> CheckObjectSign(
            int id,
            [SwaggerFlags(typeof(CheckStrongSignOptions))] int options,
            CheckStrongSignRevocationModes revocationMode,
            CheckStrongSignRevocationFlags revocationFlag,
            [SwaggerFlags(typeof(CheckStrongSignVerificationFlags))] int verificationFlags)
        {
            // Валидация входных параметров
            var checkStrongSignOptionsEnumResult = EnumValidator.CheckFlags<CheckStrongSignOptions>((CheckStrongSignOptions)options);
            // The same four checks as in CheckFileSign, in the same order. The first failing value
            // decides the 422 message.
            if (checkStrongSignOptionsEnumResult.IsFailure)
            {
                return UnprocessableEntity(checkStrongSignOptionsEnumResult.Error);
            }
            var checkStrongSignRevocationModesEnumResult = EnumValidator.CheckEnum(revocationMode);
            if (checkStrongSignRevocationModesEnumResult.IsFailure)
            {
                return UnprocessableEntity(checkStrongSignRevocationModesEnumResult.Error);
            }
            var checkStrongSignRevocationFlagsEnumResult = EnumValidator.CheckEnum(revocationFlag);
            if (checkStrongSignRevocationFlagsEnumResult.IsFailure)
            {
                return UnprocessableEntity(checkStrongSignRevocationFlagsEnumResult.Error);
            }
            var checkStrongSignVerificationFlagsEnumResult = EnumValidator.CheckFlags<CheckStrongSignVerificationFlags>((CheckStrongSignVerificationFlags)verificationFlags);
            if (checkStrongSignVerificationFlagsEnumResult.IsFailure)
            {
                return UnprocessableEntity(checkStrongSignVerificationFlagsEnumResult.Error);
            }

            // As in CheckFileSign, options and verificationFlags pass through as the original ints
            // once they have been validated.
            var result = _digitalSignatureSystem.CheckObjectSign(
                id,
                options,
                (int)revocationMode,
                (int)revocationFlag,
                verificationFlags
                ).ReadToEnumerable<SignInfoDto>()
                .ToList();

            return Ok(result);
        }

        /// <summary>
        /// Возвращает список ролей подписи, доступных для текущего пользователя.
        /// </summary>
        /// <response code="200">Список ролей успешно получен.</response>
        /// <response code="500">Внутренняя ошибка сервера.</response>
        [TestCoverage("2.0", "3.0")]
        [HttpGet("users/current/sign-roles")]
        public ActionResult<IEnumerable<SignRoleDto>> GetSignRolesByCurrentUser()
        {
            // Only this endpoint passes role icons through SetAlphaChannel. GetSignRoles returns
            // the Icon field as the contract gives it.
            var result = _digitalSignatureSystem.GetSignRolesByUser().ReadToEnumerable<SignRoleDto>()
                .SetAlphaChannel(dto => dto.Icon)
                .ToList();
            return Ok(result);
        }

        /// <summary>
        /// Получить информацию о подписантах документа.
        /// </summary>
        /// <remarks>
        /// Возвращает информацию о всех пользователях, которые подписали документ
        /// </remarks>
        /// <param name="id">Пользовательский идентификатор версии объекта</param>
        /// <response code="200">Успешный запрос</response>
        /// <response code="404">Объект с заданным идентификатором не найден</response>
        /// <response code="500">Внутренняя ошибка сервера</response>
        [TestCoverage("2.0", "3.0")]
        [HttpGet("files/{id:int}/signer-users")]
        public ActionResult<IEnumerable<SignerUserDto>> GetFileSigners(int id)
        {
            // Materialized with ToList, so an empty signer set is returned as an empty list with
            // status 200.
            var result = _digitalSignatureSystem.GetFileSigners(id).ReadToEnumerable<SignerUserDto>()
                .ToList();
            return Ok(result);
        }

        /// <summary>
        /// Получить информацию о подписантах объекта
        /// </summary>
        /// <remarks>
        /// Возвращает информацию о всех пользователях, которые подписали версию объекта
        /// </remarks>
        /// <param name="id">Пользовательский идентификатор версии объекта</param>
        /// <response code="200">Успешный запрос</response>
        /// <response code="404">Объект с заданным идентификатором не найден</response>
        /// <response code="500">Внутренняя ошибка сервера</response>
        [TestCoverage("2.0", "3.0")]
        [HttpGet("objects/{id:int}/signer-users")]
        public ActionResult<IEnumerable<SignerUserDto>> GetObjectSigners(int id)
        {
            var result = _digitalSignatureSystem.GetObjectSigners(id).ReadToEnumerable<SignerUserDto>()
                .ToList();
            return Ok(result);
        }

        /// <summary>
        /// Получить справочник ролей подписи.
        /// </summary>
        /// <remarks>
        /// Возвращает запись для каждой роли подписи согласно установкам в справочнике.
        /// </remarks>
        /// <response code="200">Запрос выполнен успешно</response>
        /// <response code="500">Внутренняя ошибка сервера</response>
        [TestCoverage("2.0", "3.0")]
        [HttpGet("sign-roles")]
        public ActionResult<IEnumerable<SignRoleDto>> GetSignRoles()
        {
            // Roles come from the reference list as a whole. Icons are not passed through
            // SetAlphaChannel here.
            var result = _digitalSignatureSystem.GetSignRoles().ReadToEnumerable<SignRoleDto>()
                .ToList();
            return Ok(result);
        }


        /// <summary>
        /// Получить информацию о файле.
        /// </summary>
        /// <remarks>
        /// Возвращает массив записей FileSignerInfo_List:
        /// @SignContentVersion_Simple – SignContentS_LoadSimpleFileSign.
        /// </remarks>
        /// <param name="id">Идентификатор версии FileSign</param>
        /// <response code="200">Запрос выполнен успешно</response>
        /// <response code="404">FileSign с заданным id не найден</response>
        /// <response code="500">Внутренняя ошибка сервера</response>
        [TestCoverage("2.0", "3.0")]
        [HttpGet("files/{id:int}/signs")]
        public ActionResult<IEnumerable<FileSignDto>> GetFileSigns(int id)
        {
            // ToList reads all FileSign rows before the response is built.
            var result = _digitalSignatureSystem.GetFileSigns(id).ReadToEnumerable<FileSignDto>().ToList();
            return Ok(result);
        }


        /// <summary>
        /// Получить информацию о объекте.
        /// </summary>
        /// <remarks>
        /// Возвращает массив записей ObjectSignInfo_List:
        /// @SignContentVersion_Simple – SignContentS_LoadSimpleObjectSign.
        /// </remarks>
        /// <param name="id">Идентификатор версии CADObject</param>
        /// <param name="signContentVersion">Версия подписываемого контента</param>
        /// <response code="200">Запрос выполнен успешно</response>
        /// <response code="404">CADObject с заданным id не найден</response>
        /// <response code="500">Внутренняя ошибка сервера</response>
        [TestCoverage("2.0", "3.0")]
        [ProducesResponseType<GetObjectOutputDto>(200)]
        [ProducesResponseType<string>(422)]
        [HttpGet("objects/{id:int}/sign-content")]
        public ActionResult<GetObjectOutputDto> GetObject(
            int id,
            SignContentVersions signContentVersion)
        {
            // This check must run before the helper is called. The helper reports an undefined
            // value by throwing rather than returning 422.
            var signContentVersionResult = EnumValidator.CheckEnum(signContentVersion);
            if (signContentVersionResult.IsFailure)
            {
                return UnprocessableEntity(signContentVersionResult.Error);
            }

            // Only the version id is given, so typeName, productName and version reach the
            // contract as null.
            var result = GetObject(signContentVersion, versionId: id);
            return Ok(result);
        }


        /// <summary>
        /// Получить информацию об объекте.
        /// </summary>
        /// <remarks>
        /// Возвращает массив записей ObjectSignInfo_List:
        /// @SignContentVersion_Simple – SignContentS_LoadSimpleObjectSign.
        /// </remarks>
        /// <param name="typeName">Уникальное имя типа</param>
        /// <param name="productName">Имя объекта. Если параметр задан пустым или не задан вообще, то в выборку запишется CADObject без номера и индекса версии.</param>
        /// <param name="objectVersion">Версия объекта. Если объект не имеет версий, не задавайте этот параметр или укажите пустую строку. Если параметр не задан или задан пустым, в выборку не будут включены неверсионируемые CADObject. Обратите внимание: слой 4 - версия 4, независимо от головной версии.</param>
        /// <param name="signContentVersion">Версия подписываемого контента</param>
        /// <response code="200">Запрос выполнен успешно</response>
        /// <response code="404">CADObject с заданным name и version не найден</response>
        /// <response code="500">Внутренняя ошибка сервера</response>
        [TestCoverage("2.0", "3.0")]
        [ProducesResponseType<GetObjectOutputDto>(200)]
        [ProducesResponseType<string>(422)]
        [HttpGet("objects/{typeName}:{productName}/sign-content")]
        public ActionResult<GetObjectOutputDto> GetObject(
            [FromRoute] string typeName,
            [FromRoute] string productName,
            string objectVersion,
            SignContentVersions signContentVersion)
        {
            var signContentVersionResult = EnumValidator.CheckEnum(signContentVersion);
            if (signContentVersionResult.IsFailure)
            {
                return UnprocessableEntity(signContentVersionResult.Error);
            }

            var result = GetObject(
                signContentVersion, 
                typeName: typeName, 
                productName: productName,
                version: objectVersion ?? "");
            return Ok(result);
        }

        /// <summary>
        /// This shared helper has two lookup modes. Callers either pass only versionId, leaving the
        /// name arguments null, or pass typeName, productName and version, leaving versionId at 0.
        /// The contract receives all five values in both modes.
        /// </summary>
        private GetObjectOutputDto GetObject(
            SignContentVersions signContentVersion, 
            string? typeName = null,
            string? productName = null,
            string? version = null,
            int versionId = 0)
        {
            // This repeats the check the public overloads already make. Here a failure throws
            // InvalidDataException instead of returning a result, so the public check is what
            // gives the client a 422.
            var signContentVersionResult = EnumValidator.CheckEnum(signContentVersion);
            if (signContentVersionResult.IsFailure)
            {
                throw new InvalidDataException(signContentVersionResult.Error);
            }

            var objects = _digitalSignatureSystem.GetObject(typeName, productName, version, versionId, (int)signContentVersion)
                .ReadToEnumerable<GetObjectOutputDto>()
                .ToList();
            // The lookup must yield exactly one row. Zero rows and several rows both throw
            // InvalidOperationException here, so neither case becomes an empty or partial 200
            // response.
            if (objects.Count != 1)
            {
                throw new InvalidOperationException("Ожидался возврат одного единственного элемента");
            }
            // The count check above guarantees exactly one element, so Single cannot throw at this
            // point.
            return objects.Single();
        }


        /// <summary>
        /// Получить список ролей подписи, доступных пользователю по его логину.
        /// </summary>
        /// <remarks>
        /// Учитываются как общесистемные параметры, так и параметры конкретных ролей.
        /// Особенности реализации:
        /// 1) если для переданного логина не будет разрешенных ролей, то в выборку запишется единственная ячейка с NULL-значением.
        /// </remarks>
        /// <param name="login">Csp-имя пользователя</param>
        /// <param name="typeName">Уникальное имя типа</param>
        /// <param name="stateName">Уникальное имя состояния</param>
        /// <response code="200">Запрос выполнен успешно</response>
        /// <response code="404">Пользователь не найден</response>
        /// <response code="500">Внутренняя ошибка сервера</response>
        [TestCoverage("2.0", "3.0")]
        [HttpGet("users/{login}/allowed-sign-roles")]
        public ActionResult<IEnumerable<SignRoleFromUserDto>> GetAllowedSignRoles(
            [FromRoute] string login, 
            string typeName,
            string stateName)
        {
            // Per the remarks, a login with no allowed roles yields a single row holding a null
            // value, so callers see one element rather than an empty list.
            var result = _digitalSignatureSystem.GetAllowedSignRoles(login, typeName, stateName)
                .ReadToEnumerable<SignRoleFromUserDto>()
                .ToList();
            return Ok(result);
        }


        /// <summary>
        /// Получить информацию о результатах проверки подписей в слое Simple.
        /// </summary>
        /// <remarks>
        /// Для каждой версии объекта. Выполняет преобразование байт-кода в удобную строку для пользователя.
        /// </remarks>
        /// <param name="versionIds">Перечень с сайт-идентификаторами версии подписываемого объекта.</param>
        /// <response code="200">Запрос выполнен успешно</response>
        /// <response code="404">Объект не найден</response>
        /// <response code="500">Внутренняя ошибка сервера</response>
        [TestCoverage("2.0", "3.0")]
        [HttpGet("objects/signs")]
        public ActionResult<IEnumerable<ObjectSignInfoDto>> GetInfoAboutSignForObjects(
            [FromQuery] int[] versionIds)
        {
            // versionIds is bound from repeated query keys. If none are given, model binding
            // supplies an empty array, and that empty array is forwarded as is.
            var result = _digitalSignatureSystem.GetInfoAboutSignForObjects(versionIds).ReadToEnumerable<ObjectSignInfoDto>()
                .ToList();
            return Ok(result);
        }


        /// <summary>
        /// Сохранить результаты подписи в слое Strong.
        /// </summary>
        /// <param name="id">Идентификатор версии объекта.</param>
        /// <param name="item">Настройки метода</param>
        /// <response code="200">Подписание успешно выполнено.</response>
        /// <response code="404">Объект не найден</response>
        /// <response code="500">Внутренняя ошибка сервера</response>
        [TestCoverage("2.0", "3.0")]
        [HttpPost("objects/{id:int}/load-strong-sign")]
        public IActionResult LoadStrongObjectSign(
            int id,
            LoadStrongObjectSignDto item
        )
        {
            // SignVersion reaches the contract as its underlying integer value, together with
            // SkipByMarker.
            _digitalSignatureSystem.LoadStrongObjectSign(id, (int)item.SignVersion, item.SignBody, item.SkipByMarker);
            return Ok();
        }

        /// <summary>
        /// Сохранить результаты подписи в слое Simple.
        /// </summary>
        /// <remarks>
        /// Для каждого объекта вызывается операция _ProcessAttachedData с транзакцией по каждому объекту и никаких компактификаций AttchB, если для SignContent задана версия Simple. Если была передана версия Strong, то compress прозрачен и никаких компактификаций не будет.
        /// </remarks>
        /// <param name="id">Идентификатор версии объекта.</param>
        /// <param name="item">Настройки метода</param>

        /// <response code="200">Сохранение результатов подписи успешно завершено.</response>
        /// <response code="404">Объект не найден</response>
        /// <response code="500">Внутренняя ошибка сервера</response>
        [TestCoverage("2.0", "3.0")]
        [HttpPost("objects/{id:int}/load-simple-sign")]
        public IActionResult LoadSimpleObjectSign(
            int id,
            LoadSimpleObjectSignDto item
        )
        {
            // Each signer becomes a positional row of Login, FullName, SignRoleName and SignDate.
            // Swapping or adding entries changes what the contract gets in each slot. An empty
            // Signers list yields an empty array.
            var signers = item.Signers.Select<LoadSimpleObjectSignDto.ObjectSignerForLoadDto, object[]>(signer =>
            {
                return [
                    signer.Login,
                    signer.FullName,
                    signer.SignRoleName,
                    signer.SignDate,
                ];
            }).ToArray();
            // This is the only simple-load call that passes SkipByMarker. The file variant below
            // has no such argument.
            _digitalSignatureSystem.LoadSimpleObjectSign(id, (int)item.SignVersion, item.SignBody, signers, item.SkipByMarker);
            return Ok();
        }

        /// <summary>
        /// Сохранить результаты подписи в слое Strong.
        /// </summary>
        /// <param name="id">Идентификатор записи о файле в БД.</param>
        /// <param name="item">Настройки метода</param>
        /// <response code="200">Сохранение результатов подписи успешно завершено.</response>
        /// <response code="404">Файл не найден</response>
        /// <response code="500">Внутренняя ошибка сервера</response>
        [TestCoverage("2.0", "3.0")]
        [HttpPost("files/{id:int}/load-strong-sign")]
        public IActionResult LoadStrongFileSign(
            int id,
            LoadStrongFileSignDto item
        )
        {
            // The strong file load takes no SkipByMarker argument, unlike the strong object load.
            _digitalSignatureSystem.LoadStrongFileSign(id, (int)item.SignVersion, item.SignBody);
            return Ok();
        }

        /// <summary>
        /// Сохранить результаты подписи файла в слое Simple.
        /// </summary>
        /// <remarks>
        /// Если файла в хранилище нет, то будет исключение. назначает версии файла атрибут «Подписанные», перезаписывает файл на диск и отправляет его на сервер.
        /// </remarks>
        /// <param name="id">Идентификатор версии объекта.</param>
        /// <param name="item">Настройки метода<br></br>
        /// signVersion - Версия контента.</br>
        /// signBody - Буфер с информацией о результатах подписи.</br>
        /// signers - Массив с информацией о подписантах. Можно передать ПУСТОЙ массив, так как не все библиотеки могут вернуть информацию об этом.
        /// </param>
        /// <response code="200">Сохранение результатов подписи успешно завершено.</response>
        /// <response code="404">Файл не найден</response>
        /// <response code="500">Внутренняя ошибка сервера</response>
        [TestCoverage("2.0", "3.0")]
        [HttpPost("files/{id:int}/load-simple-sign")]
        public IActionResult LoadSimpleFileSign(
            int id,
            LoadSimpleFileSignDto item
        )
        {
            // Each row has the same four positional fields, in the same order as for objects. Per
            // the parameter notes, an empty signer list is allowed here.
            var signers = item.Signers.Select<LoadSimpleFileSignDto.FileSignerForLoadDto, object[]>(signer =>
            {
                return [
                    signer.Login,
                    signer.FullName,
                    signer.SignRoleName,
                    signer.SignDate,
                ];
            }).ToArray();
            // Unlike LoadSimpleObjectSign, no SkipByMarker value is passed for files.
            _digitalSignatureSystem.LoadSimpleFileSign(id, (int)item.SignVersion, item.SignBody, signers);
            return Ok();
        }
    }
}
