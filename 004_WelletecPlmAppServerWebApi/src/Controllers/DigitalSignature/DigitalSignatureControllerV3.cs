using Welletec.Plm.AppServer.Contracts;
using Welletec.Plm.AppServer.WebApi.Attributes;
using Welletec.Plm.AppServer.WebApi.DTO.DigitalSignature;
using Welletec.Plm.AppServer.WebApi.Utilities;
using Asp.Versioning;
using Microsoft.AspNetCore.Http;
using Microsoft.AspNetCore.Mvc;

namespace Welletec.Plm.AppServer.WebApi.Controllers.DigitalSignature;

/// <summary>
/// Strong-signature actions apply to V3 through V5, and signer removal only to V5. The sign and
/// signature fields come from the V2 base through the constructor.
/// </summary>
[Tags("DigitalSignature")]
[ApiVersion(ApiVersions.V3)]
[ApiVersion(ApiVersions.V4)]
[ApiVersion(ApiVersions.V5)]
public class DigitalSignatureControllerV3(IDigitalSignatureContract digitalSignatureSystem, ICryptoSignContract cryptoSignSystem)
    : DigitalSignatureControllerV2(digitalSignatureSystem, cryptoSignSystem)
{
    /// <summary>
    /// Установка криптографической подписи на объект системы (усиленная подпись с особым типом Welletec DG2), с использованием сертификата из флешки. С использованием тела запроса
    /// </summary>
    [HttpPost("objects/{id:int}/strong-sign-by-certificate-body")]
    [TestCoverage(ApiVersions.V3)]
    public IActionResult SignObjectStrongByCertificateBody(int id, SignObjectStrongByCertificateBodyDto item)
    {
        // Any signing failure returns 400 with the contract's message. Success returns an empty
        // 200.
        if (!_cryptoSignSystem.SignObjectStrong(id, item.CertificateBody, item.CertificatePassword, item.SignRoleName, out var message))
        {
            return BadRequest(message);
        }

        return Ok();
    }

    /// <summary>
    /// Установка криптографической подписи на объект системы (усиленная подпись с особым типом Welletec DG2), с использованием сертификата из флешки. С использованием отправки файла
    /// </summary>
    [HttpPost("objects/{id:int}/strong-sign-by-certificate-file")]
    [TestCoverage(ApiVersions.V3)]
    public IActionResult SignObjectStrongByCertificateFile(int id, [FromForm] SignObjectStrongByCertificateFileDto item)
    {
        var fileHelper = new FileHelper();
        var certificateBytes = new FileHelper().ReadFromFormFile(item.CertificateFile);

        // The bytes pass if any one of the three format checks accepts them. Only when all three
        // reject is 400 returned, and the sign contract is not reached.
        if (!fileHelper.IsValidPfxOrDerFile(certificateBytes)
            && !fileHelper.IsValidPemFile(certificateBytes)
            && !fileHelper.IsValidP7bFile(certificateBytes))
        {
            return BadRequest($"Параметр \"{nameof(item.CertificateFile)}\" в теле запроса не является корректным.\r\n\r\n"
                              + "Допустимые форматы: pfx, p12, pem, crt, key, der, cer, crt, p7b, p7c.");
        }

        // This is the same signing call as the body variant, but it takes the bytes read from the
        // uploaded form file.
        if (!_cryptoSignSystem.SignObjectStrong(id, certificateBytes, item.CertificatePassword, item.SignRoleName, out var message))
        {
            return BadRequest(message);
        }

        return Ok();
    }

    /// <summary>
    /// Установка криптографической подписи на файл системы (усиленная подпись с особым типом Welletec DG2), с использованием сертификата из флешки. С использованием тела запроса
    /// </summary>
    [HttpPost("files/{id:int}/strong-sign-by-certificate-body")]
    [TestCoverage(ApiVersions.V3)]
    public IActionResult SignFileStrongByCertificateBody(int id, SignFileStrongByCertificateBodyDto item)
    {
        if (!_cryptoSignSystem.SignFileStrong(id, item.CertificateBody, item.CertificatePassword, item.SignRoleName, out var message))
        {
            return BadRequest(message);
        }

        return Ok();
    }

    /// <summary>
    /// Установка криптографической подписи на файл системы (усиленная подпись с особым типом Welletec DG2), с использованием сертификата из флешки. С использованием отправки файла
    /// </summary>
    [HttpPost("files/{id:int}/strong-sign-by-certificate-file")]
    [TestCoverage(ApiVersions.V3)]
    public IActionResult SignFileStrongByCertificateFile(int id, [FromForm] SignFileStrongByCertificateFileDto item)
    {
        var fileHelper = new FileHelper();
        var certificateBytes = new FileHelper().ReadFromFormFile(item.CertificateFile);

        // These are the same three format checks as for objects. Any one accepting is enough.
        if (!fileHelper.IsValidPfxOrDerFile(certificateBytes)
            && !fileHelper.IsValidPemFile(certificateBytes)
            && !fileHelper.IsValidP7bFile(certificateBytes))
        {
            return BadRequest($"Параметр \"{nameof(item.CertificateFile)}\" в теле запроса не является корректным.\r\n\r\n"
                              + "Допустимые форматы: pfx, p12, pem, crt, key, der, cer, crt, p7b, p7c.");
        }

        // This is the same call as the body variant, fed with the uploaded file's bytes.
        if (!_cryptoSignSystem.SignFileStrong(id, certificateBytes, item.CertificatePassword, item.SignRoleName, out var message))
        {
            return BadRequest(message);
        }

        return Ok();
    }

    /// <summary>
    /// Получить содержимое файла подписи по идентификатору файла
    /// </summary>
    [HttpGet("files/{id:int}/sign-content")]
    [ProducesResponseType(typeof(GetFileContentOutputDto), 200)]
    [ProducesResponseType(typeof(string), 404)]
    [TestCoverage(ApiVersions.V3)]
    public ActionResult<GetFileContentOutputDto> GetFileContent(int id)
    {
        // If there is no signature content, the action returns 404 with the id in the message.
        // This matches the declared string type for 404.
        if (!_cryptoSignSystem.TryGetFileContent(id, out var fileContent))
        {
            return NotFound($"Файл с идентификатором \"{id}\" не существует");
        }

        var result = new GetFileContentOutputDto
        {
            SignContent = fileContent,
        };
        return Ok(result);
    }

    #region ApiVersion V5

    /// <summary>
    /// Удаление подписанта объекта
    /// </summary>
    [MapToApiVersion(ApiVersions.V5)]
    [HttpDelete("objects/{id:int}/signers/{userLogin}")]
    public IActionResult DelObjectSigner(int id, [FromRoute] string userLogin, DelObjectSignerDto dto)
    {
        // Only V5 maps this, although the class also serves V3 and V4. Id and login come from the
        // route and the role name from the body. The action returns 200 whenever the call returns
        // without throwing.
        _digitalSignatureSystem.DelObjectSigner(id, userLogin, dto.SignRoleName);
        return Ok();
    }

    /// <summary>
    /// Удаление подписанта файла
    /// </summary>
    [MapToApiVersion(ApiVersions.V5)]
    [HttpDelete("files/{id:int}/signers/{userLogin}")]
    public IActionResult DelFileSigner(int id, [FromRoute] string userLogin, DelFileSignerDto dto)
    {
        // This mirrors the object signer removal, applied to files.
        _digitalSignatureSystem.DelFileSigner(id, userLogin, dto.SignRoleName);
        return Ok();
    }
    #endregion
}
