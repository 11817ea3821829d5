using Microsoft.AspNetCore.Mvc;
using System.Collections.Generic;
using Welletec.Plm.AppServer.Contracts;
using Asp.Versioning;
using Welletec.Plm.AppServer.WebApi.AppServerDTO;
using Welletec.Plm.AppServer.WebApi.Controllers.DigitalSignature.Dto;

namespace Welletec.Plm.AppServer.WebApi.Controllers.DigitalSignature
{
  /// <summary>
  /// Контроллер проверки подписи
  /// </summary> 
  [Route("api/[controller]")]
  [ApiController]
  [ApiVersion("1.0")]
  public class DigitalSignatureController : ApiController
  {
    private readonly IDigitalSignatureContract _digitalSignatureSystem;

    /// <summary>
    /// Конструктор
    /// </summary>
    public DigitalSignatureController(IDigitalSignatureContract digitalSignatureSystem)
    {
      _digitalSignatureSystem = digitalSignatureSystem;
    }

    /// <summary>
    /// Проверить подписи объекта
    /// </summary>
    /// <param name="versionId">Идентификатор версии объекта</param>
    /// <param name="options">Тип подписи.</param>
    /// <param name="revocationMode">Режим проверки подписи</param>
    /// <param name="revocationFlag">Флаг проверки сертификата на наличие в списке аннулированных</param>
    /// <param name="verificationFlag">Флаг проверки подписи</param>
    [HttpGet]
    [Route("check-object-sign")]
    public IEnumerable<DigitalSignDto> CheckObjectSign(int versionId, int options, int revocationMode, int revocationFlag, int verificationFlag)
    {
      // .Value is read without checking for failure, so a failed result throws instead of giving
      // an error response.
      return this.Mapper<DigitalSignDto>(_digitalSignatureSystem.CheckObjectSign(versionId, options, revocationMode, revocationFlag, verificationFlag).Value);
    }


    /// <summary>
    /// Проверить подпись файла
    /// </summary>
    /// <param name="docId">Идентификатор связанного документа для проверяемого файла</param>
    /// <param name="filename">Имя файла с подписью</param>
    /// <param name="localname">Имя локального файла.</param>
    /// <param name="options">Тип подписи.</param>
    /// <param name="revocationMode">Режим проверки подписи</param>
    /// <param name="revocationFlag">Флаг проверки сертификата на наличие в списке аннулированных</param>
    /// <param name="verificationFlag">Флаг проверки подписи</param>
    [HttpGet]
    [Route("check-file-sign")]
    public IEnumerable<DigitalSignDto> CheckFileSign(int docId, string filename, string localname, int options, int revocationMode, int revocationFlag, int verificationFlag)
    {
      // The numeric options and flags are passed through unchanged and are not validated here.
      return this.Mapper<DigitalSignDto>(_digitalSignatureSystem.CheckFileSign(docId, filename, localname, options, revocationMode, revocationFlag, verificationFlag).Value);
    }

    /// <summary>
    /// Получить роли для подписания
    /// </summary>
    [HttpGet]
    [Route("get-sign-roles")]
    public IEnumerable<SignRoleDto> GetSignRoles()
    {
      return this.Mapper<SignRoleDto>(_digitalSignatureSystem.GetSignRoles().Value);
    }

    /// <summary>
    /// Получить инфо о файлах на подпись
    /// </summary>
    [HttpPost]
    [Route("get-info-about-sign-for-objects")]
    public IEnumerable<InfoAboutSignRoleDto> GetInfoAboutSignForObjects([FromBody] GetInfoAboutSignForObjectsInputDto inDto)
    {
      // A missing request body, or missing IdsVersion, is passed on or throws here, with no check.
      return this.Mapper<InfoAboutSignRoleDto>(_digitalSignatureSystem.GetInfoAboutSignForObjects(inDto.IdsVersion).Value);
    }
  }
}
