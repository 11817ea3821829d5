using Welletec.Plm.AppServer.Contracts;
using Welletec.Plm.AppServer.WebApi.DTO.DigitalSignature;
using Welletec.Plm.AppServer.WebApi.Extensions;
using Asp.Versioning;
using System.Collections.Generic;
using Microsoft.AspNetCore.Mvc;

namespace Welletec.Plm.AppServer.WebApi.Controllers.ServiceContracts
{
    /// <summary>
    /// Контроллер для работы с контрактом IDigitalSignatureContract
    /// </summary>
    [Route("api/[controller]")]
    [ApiController]
    [ApiVersion("1.0")]
    public class DigitalSignatureController : ApiController
    {
        /// <summary>
        /// Реализация контракта IDigitalSignatureContract
        /// </summary>
        protected readonly IDigitalSignatureContract _digitalSignatureSystem;

        /// <summary>
        /// Конструктор контроллера
        /// </summary>
        /// <param name="digitalSignatureSystem">Интерфейс контракта IDigitalSignatureContract</param>
        public DigitalSignatureController(IDigitalSignatureContract digitalSignatureSystem)
        {
            // Every endpoint reads through this one contract; the field is protected so subclasses
            // can use it.
            _digitalSignatureSystem = digitalSignatureSystem;
        }

        /// <summary>
        /// Возвращает список подписей к объекту
        /// </summary>
        /// <param name="id">id объекта</param>
        [HttpGet("get-object-signers")]
        public IEnumerable<GetObjectSignersOutputDto> GetObjectSigners(int id)
        {
            // Rows from the contract are mapped to the DTO by ReadToEnumerable; an object without
            // signatures yields an empty sequence.
            return _digitalSignatureSystem
                .GetObjectSigners(id)
                .ReadToEnumerable<GetObjectSignersOutputDto>();
        }


        /// <summary>
        /// Возвращает подписанта файла
        /// </summary>
        /// <param name="fileId">идентификатор файла</param>
        [HttpGet("get-file-signers")]
        public IEnumerable<GetFileSignersOutputDto> GetFileSigners(int fileId)
        {
            return _digitalSignatureSystem
                .GetFileSigners(fileId)
                .ReadToEnumerable<GetFileSignersOutputDto>();
        }

        /// <summary>
        /// Возвращает подписи к файлу
        /// </summary>
        /// <param name="fileId">идентификатор файла</param>
        [HttpGet("get-file-signs")]
        public IEnumerable<GetFileSignsOutputDto> GetFileSigns(int fileId)
        {
            return _digitalSignatureSystem
                .GetFileSigns(fileId)
                .ReadToEnumerable<GetFileSignsOutputDto>();
        }

        /// <summary>
        /// Возвращает список ролей, которые может подписывать пользователь
        /// </summary>
        [HttpGet("get-sign-roles-by-user")]
        public IEnumerable<GetSignRolesByUserOutputDto> GetSignRolesByUser()
        {
            // SetAlphaChannel is applied to each role's Icon after mapping, so the icon returned
            // differs from the stored value.
            return _digitalSignatureSystem
                .GetSignRolesByUser()
                .ReadToEnumerable<GetSignRolesByUserOutputDto>()
                .SetAlphaChannel(dto => dto.Icon);
        }        
    }
}
