/*
 * Serves GET api/v{version}/VerticalCustom/types for API versions 2.0 to 5.0, returning the
 * metadata contract's type list as GetTypeListOutputDto items.
 */
using System.Collections.Generic;
using Welletec.Plm.AppServer.Contracts;
using Welletec.Plm.AppServer.WebApi.DTO.MetaData;
using Welletec.Plm.AppServer.WebApi.Extensions;
using Asp.Versioning;
using Microsoft.AspNetCore.Http;
using Microsoft.AspNetCore.Mvc;

namespace Welletec.Plm.AppServer.WebApi.Controllers.VerticalCustom
{
    [Tags("VerticalCustom")]
    [Route("api/v{version:apiVersion}/VerticalCustom")]
    [ApiVersion("2.0")]
    [ApiVersion("3.0")]
    [ApiVersion("4.0")]
    [ApiVersion("5.0")]
    public class VerticalCustomControllerV2 : ApiController
    {
        private readonly IMetaDataContract _metaDataSystem;

        public VerticalCustomControllerV2(IMetaDataContract metaDataSystem)
        {
            _metaDataSystem = metaDataSystem;
        }

        [HttpGet]
        [Route("types")]
        public IEnumerable<GetTypeListOutputDto> GetTypes()
        {
            var types = _metaDataSystem.GetTypeList();
            // The rows are read into DTOs first, and SetAlphaChannel is then given the Icon
            // selector, so it works on each DTO's Icon value before the sequence is returned.
            var dtos = types.ReadToEnumerable<GetTypeListOutputDto>().SetAlphaChannel(dto => dto.Icon);
            return dtos;
        }
    }
}
