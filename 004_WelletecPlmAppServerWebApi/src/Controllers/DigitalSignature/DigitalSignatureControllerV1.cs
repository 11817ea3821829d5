/*
 * Exposes digital-signature queries as version 1.0 HTTP endpoints under api/DigitalSignature, each
 * forwarding its query or body values to the injected IDigitalSignatureContract and shaping the
 * reply. Signer, sign and per-user role lists are converted with ReadToEnumerable into output
 * DTOs. The check, role and sign-info endpoints instead unwrap the contract's Value and pass it
 * through the controller's Mapper into DigitalSignDto, SignRoleDto or InfoAboutSignRoleDto. The
 * controller keeps no state beyond the contract reference, so its calls need no particular order.
 */
using System.Collections.Generic;
using Welletec.Plm.AppServer.WebApi.DTO.DigitalSignature;
using Welletec.Plm.AppServer.WebApi.Extensions;
using Welletec.Plm.AppServer.WebApi.AppServerDTO;
using SignRoleDto = Welletec.Plm.AppServer.WebApi.AppServerDTO.SignRoleDto;
using Welletec.Plm.AppServer.Contracts;
using Asp.Versioning;
using Microsoft.AspNetCore.Http;
using Microsoft.AspNetCore.Mvc;
using Welletec.Plm.AppServer.WebApi.Controllers.DigitalSignature.Dto;

namespace Welletec.Plm.AppServer.WebApi.Controllers.DigitalSignature
{
    [Tags("DigitalSignature")]
    [Route("api/DigitalSignature")]
    [ApiVersion("1.0")]
    public class DigitalSignatureControllerV1 : ApiController
    {
        /// <summary>
        /// Set once by the constructor; every endpoint reads it and none replaces it.
        /// </summary>
        private readonly IDigitalSignatureContract _digitalSignatureSystem;
        public DigitalSignatureControllerV1(IDigitalSignatureContract digitalSignatureSystem)
        {
            _digitalSignatureSystem = digitalSignatureSystem;
        }

        [HttpGet("get-object-signers")]
        public IEnumerable<GetObjectSignersOutputDto> GetObjectSigners(int id)
        {
            return _digitalSignatureSystem.GetObjectSigners(id).ReadToEnumerable<GetObjectSignersOutputDto>();
        }

        [HttpGet("get-file-signers")]
        public IEnumerable<GetFileSignersOutputDto> GetFileSigners(int fileId)
        {
            return _digitalSignatureSystem.GetFileSigners(fileId).ReadToEnumerable<GetFileSignersOutputDto>();
        }

        [HttpGet("get-file-signs")]
        public IEnumerable<GetFileSignsOutputDto> GetFileSigns(int fileId)
        {
            return _digitalSignatureSystem.GetFileSigns(fileId).ReadToEnumerable<GetFileSignsOutputDto>();
        }

        [HttpGet("get-sign-roles-by-user")]
        public IEnumerable<GetSignRolesByUserOutputDto> GetSignRolesByUser()
        {
            // The Icon of each converted DTO is handed to SetAlphaChannel before the list is
            // returned, the only endpoint here that post-processes its result.
            return _digitalSignatureSystem.GetSignRolesByUser()
                .ReadToEnumerable<GetSignRolesByUserOutputDto>()
                .SetAlphaChannel(dto => dto.Icon);
        }

        [HttpGet]
        [Route("check-object-sign")]
        public IEnumerable<DigitalSignDto> CheckObjectSign(int versionId, int options,
            int revocationMode, int revocationFlag, int verificationFlag)
        {
            // The options value and the three revocation and verification flags are forwarded
            // unchanged; the controller checks no range and leaves their meaning to the contract.
            return this.Mapper<DigitalSignDto>(_digitalSignatureSystem.CheckObjectSign(versionId,
                options, revocationMode, revocationFlag, verificationFlag).Value
            );
        }
        
        [HttpGet]
        [Route("check-file-sign")]
        public IEnumerable<DigitalSignDto> CheckFileSign(int docId, string filename, string localname,
            int options, int revocationMode, int revocationFlag, int verificationFlag)
        {
            // docId, filename and localname come from the query string, alongside the same option
            // and flag integers as check-object-sign.
            return this.Mapper<DigitalSignDto>(_digitalSignatureSystem.CheckFileSign(docId, filename, localname,
                options, revocationMode, revocationFlag, verificationFlag).Value
            );
        }

        [HttpGet]
        [Route("get-sign-roles")]
        public IEnumerable<SignRoleDto> GetSignRoles()
        {
            return this.Mapper<SignRoleDto>(_digitalSignatureSystem.GetSignRoles().Value);
        }

        [HttpPost]
        [Route("get-info-about-sign-for-objects")]
        public IEnumerable<InfoAboutSignRoleDto> GetInfoAboutSignForObjects(
            [FromBody] GetInfoAboutSignForObjectsInputDto inDto)
        {
            // The version id collection is read from the JSON body, which is why this endpoint is
            // a POST unlike the others.
            return this.Mapper<InfoAboutSignRoleDto>(_digitalSignatureSystem.GetInfoAboutSignForObjects(inDto.IdsVersion).Value);
        }
    }
}
