/*
 * Version 1.0 view-params endpoints under api/ViewParams, each a thin pass-through to
 * IViewParamsContract. Query-string or DTO values go straight to the matching contract method, and
 * result rows are read into typed output DTOs with ReadToEnumerable. Through these endpoints,
 * named view-params bodies are created, renamed, rewritten and deleted. They are also linked to
 * types by name, and access for each group on a type link is switched on or off. This layer does
 * no validation or conversion, and ViewParamsControllerV2 derives from it to add structured
 * endpoints.
 */
using System.Collections.Generic;
using Welletec.Plm.AppServer.Contracts.ConfigServer;
using Welletec.Plm.AppServer.WebApi.Attributes;
using Welletec.Plm.AppServer.WebApi.Controllers;
using Welletec.Plm.AppServer.WebApi.DTO.ViewParams;
using Welletec.Plm.AppServer.WebApi.Extensions;
using Asp.Versioning;
using Microsoft.AspNetCore.Http;
using Microsoft.AspNetCore.Mvc;


namespace Welletec.Plm.AppServer.WebApi.Controllers.ViewParams
{
    [Tags("ViewParams")]
    [Route("api/ViewParams")]
    [ApiVersion("1.0")]
    public class ViewParamsControllerV1 : ApiController
    {
        /// <summary>
        /// Protected so that ViewParamsControllerV2 can call the same contract from the endpoints
        /// it adds.
        /// </summary>
        protected readonly IViewParamsContract _viewParamsSystem;

        public ViewParamsControllerV1(IViewParamsContract viewParamsSystem)
        {
            _viewParamsSystem = viewParamsSystem;
        }

        [HttpGet("get-all-view-params")]
        [TestCoverage("1.0", "2.0", "3.0")]
        public IEnumerable<GetAllViewParamsOutputDto> GetAllViewParams()
        {
            var res = _viewParamsSystem.GetAllViewParams();
            // The contract result is not returned directly; it is read into
            // GetAllViewParamsOutputDto items, and those items are the response.
            return res.ReadToEnumerable<GetAllViewParamsOutputDto>();
        }

        [HttpGet("get-view-params")]
        [TestCoverage("1.0", "2.0", "3.0")]
        public IEnumerable<GetViewParamsOutputDto> GetViewParams(string name)
        {
            var res = _viewParamsSystem.GetViewParams(name);
            return res.ReadToEnumerable<GetViewParamsOutputDto>();
        }

        [HttpPost("new-view-params")]
        [TestCoverage("1.0", "2.0", "3.0")]
        public int NewViewParams(NewViewParamsInputDto objectParams)
        {
            // Body is forwarded unchanged as the stored text, and the int comes straight from the
            // contract. The V2 read endpoints later parse this text as XML, so a body that
            // deserializes to null is dropped there rather than rejected here.
            return _viewParamsSystem.NewViewParams(objectParams.Name, objectParams.Body);
        }

        [HttpDelete("del-view-params")]
        [TestCoverage("1.0", "2.0", "3.0")]
        public void DelViewParams(DelViewParamsInputDto objectParams)
        {
            _viewParamsSystem.DelViewParams(objectParams.Name);
        }

        [HttpPost("rename-view-params")]
        [TestCoverage("1.0", "2.0", "3.0")]
        public void RenameViewParams(RenameViewParamsInputDto objectParams)
        {
            _viewParamsSystem.RenameViewParams(objectParams.Name, objectParams.NewName);
        }

        [HttpPost("set-view-params-body")]
        [TestCoverage("1.0", "2.0", "3.0")]
        public void SetViewParamsBody(SetViewParamsBodyInputDto objectParams)
        {
            _viewParamsSystem.SetViewParamsBody(objectParams.Name, objectParams.NewBody);
        }

        [HttpGet("get-type-view-params")]
        [TestCoverage("1.0", "2.0", "3.0")]
        public IEnumerable<GetTypeViewParamsOutputDto> GetTypeViewParams(string typeName)
        {
            // Lists the view-params linked to one type. AddTypeViewParams and DelTypeViewParams
            // create and remove those links by type name and params name.
            var res = _viewParamsSystem.GetTypeViewParams(typeName);
            return res.ReadToEnumerable<GetTypeViewParamsOutputDto>();
        }

        /// <summary>
        /// Looks up by params name rather than by type name.
        /// </summary>
        [HttpGet("get-view-params-types")]
        [TestCoverage("1.0", "2.0", "3.0")]
        public IEnumerable<GetViewParamsTypesOutputDto> GetViewParamsTypes(string paramsName)
        {
            var res = _viewParamsSystem.GetViewParamsTypes(paramsName);
            return res.ReadToEnumerable<GetViewParamsTypesOutputDto>();
        }

        [HttpPost("add-type-view-params")]
        [TestCoverage("1.0", "2.0", "3.0")]
        public int AddTypeViewParams(AddTypeViewParamsInputDto objectParams)
        {
            return _viewParamsSystem.AddTypeViewParams(objectParams.TypeName, objectParams.ParamsName);
        }

        [HttpDelete("del-type-view-params")]
        [TestCoverage("1.0", "2.0", "3.0")]
        public void DelTypeViewParams(DelTypeViewParamsInputDto objectParams)
        {
            _viewParamsSystem.DelTypeViewParams(objectParams.TypeName, objectParams.ParamsName);
        }

        /// <summary>
        /// Returns the groups for one pair of type and params. ViewParamsControllerV2 calls this
        /// same contract method once per pair in its batch endpoint.
        /// </summary>
        [HttpGet("get-type-view-params-groups")]
        [TestCoverage("1.0", "2.0", "3.0")]
        public IEnumerable<GetTypeViewParamsGroupsOutputDto> GetTypeViewParamsGroups(string typeName, string paramsName)
        {
            var res = _viewParamsSystem.GetTypeViewParamsGroups(typeName, paramsName);
            return res.ReadToEnumerable<GetTypeViewParamsGroupsOutputDto>();
        }

        [HttpPost("set-type-view-params-access")]
        [TestCoverage("1.0", "2.0", "3.0")]
        public void SetTypeViewParamsAccess(SetTypeViewParamsAccessInputDto objectParams)
        {
            // GroupName picks the group within the type and params pair, and that group's access
            // flag is set to IsAccessible.
            _viewParamsSystem.SetTypeViewParamsAccess(objectParams.TypeName, objectParams.ParamsName, objectParams.GroupName, objectParams.IsAccessible);
        }
    }
}
