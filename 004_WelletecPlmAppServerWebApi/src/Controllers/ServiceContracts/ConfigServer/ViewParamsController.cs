using Welletec.Plm.AppServer.Contracts.ConfigServer;
using Welletec.Plm.AppServer.WebApi.Attributes;
using Welletec.Plm.AppServer.WebApi.DTO.ViewParams;
using Welletec.Plm.AppServer.WebApi.Extensions;
using Asp.Versioning;
using Microsoft.AspNetCore.Mvc;
using System.Collections.Generic;

namespace Welletec.Plm.AppServer.WebApi.Controllers.ServiceContracts.ConfigServer
{
    /// <summary>
    /// Maps each display-parameter operation one to one onto the contract, with names as the keys
    /// for objects of this kind.
    /// </summary>
    [Route("api/[controller]")]
    [ApiController]
    [ApiVersion("1.0")]
    public class ViewParamsController : ApiController
    {
        /// <summary>
        /// Protected rather than private, so derived controllers can reach the same contract.
        /// </summary>
        protected readonly IViewParamsContract _viewParamsSystem;

        public ViewParamsController(IViewParamsContract viewParamsSystem)
        {
            _viewParamsSystem = viewParamsSystem;
        }

        /// <summary>
        /// Возвращает перечень параметров отображения для всех типов объектов.
        /// </summary>
        [TestCoverage]
        [HttpGet("get-all-view-params")]
        public IEnumerable<GetAllViewParamsOutputDto> GetAllViewParams()
        {
            return _viewParamsSystem.GetAllViewParams().ReadToEnumerable<GetAllViewParamsOutputDto>();
        }

        /// <summary>
        /// Возвращает перечень навигационных атрибутов для указанного объекта.
        /// </summary>
        [TestCoverage]
        [HttpGet("get-view-params")]
        public IEnumerable<GetViewParamsOutputDto> GetViewParams(string name)
        {
            return _viewParamsSystem.GetViewParams(name).ReadToEnumerable<GetViewParamsOutputDto>();
        }

        /// <summary>
        /// Создает новый объект отображения.
        /// </summary>
        [TestCoverage]
        [HttpPost("new-view-params")]
        public int NewViewParams(NewViewParamsInputDto objectParams)
        {
            // Returns whatever int the contract gives back for the created object.
            return _viewParamsSystem.NewViewParams(objectParams.Name, objectParams.Body);
        }

        /// <summary>
        /// Удаляет указанный объект отображения.
        /// </summary>
        [TestCoverage]
        [HttpDelete("del-view-params")]
        public void DelViewParams(DelViewParamsInputDto objectParams)
        {
            // The name arrives in the body of a DELETE request, so clients must send a body even
            // though DELETE usually carries none.
            _viewParamsSystem.DelViewParams(objectParams.Name);
        }

        /// <summary>
        /// Переименовывает указанный объект отображения.
        /// </summary>
        [TestCoverage]
        [HttpPost("rename-view-params")]
        public void RenameViewParams(RenameViewParamsInputDto objectParams)
        {
            _viewParamsSystem.RenameViewParams(objectParams.Name, objectParams.NewName);
        }

        /// <summary>
        /// Сохраняет тело (XML-файл) указанного объекта отображения.
        /// </summary>
        [TestCoverage]
        [HttpPost("set-view-params-body")]
        public void SetViewParamsBody(SetViewParamsBodyInputDto objectParams)
        {
            _viewParamsSystem.SetViewParamsBody(objectParams.Name, objectParams.NewBody);
        }

        /// <summary>
        /// Возвращает перечень всех объектов отображения, которые могут использоваться для настройки параметров отображения указанного типа объекта.
        /// </summary>
        [TestCoverage]
        [HttpGet("get-type-view-params")]
        public IEnumerable<GetTypeViewParamsOutputDto> GetTypeViewParams(string typeName)
        {
            return _viewParamsSystem.GetTypeViewParams(typeName).ReadToEnumerable<GetTypeViewParamsOutputDto>();
        }

        /// <summary>
        /// Возвращает информацию об объекте отображения, который может использоваться для настройки параметров отображения указанного типа объекта. 
        /// </summary>
        [TestCoverage]
        [HttpGet("get-view-params-types")]
        public IEnumerable<GetViewParamsTypesOutputDto> GetViewParamsTypes(string paramsName)
        {
            return _viewParamsSystem.GetViewParamsTypes(paramsName).ReadToEnumerable<GetViewParamsTypesOutputDto>();
        }

        /// <summary>
        /// Разрешает использование указанного объекта отображения для настройки параметров отображения указанного типа объекта.
        /// </summary>
        [TestCoverage]
        [HttpPost("add-type-view-params")]
        public int AddTypeViewParams(AddTypeViewParamsInputDto objectParams)
        {
            // Adds a permission link between a type and a display object and returns the int from
            // the contract.
            return _viewParamsSystem.AddTypeViewParams(objectParams.TypeName, objectParams.ParamsName);
        }

        /// <summary>
        /// Запрещает использование указанного объекта отображения для настройки параметров отображения указанного типа объекта.
        /// </summary>
        [TestCoverage]
        [HttpDelete("del-type-view-params")]
        public void DelTypeViewParams(DelTypeViewParamsInputDto objectParams)
        {
            // Like DelViewParams, this takes its input from a DELETE body, here both the type name
            // and the display-object name.
            _viewParamsSystem.DelTypeViewParams(objectParams.TypeName, objectParams.ParamsName);
        }

        /// <summary>
        /// Возвращает список групп объектной безопасности, которым запрещено использование указанного объекта отображения для настройки навигационных атрибутов указанного типа объекта.
        /// </summary>
        [TestCoverage]
        [HttpGet("get-type-view-params-groups")]
        public IEnumerable<GetTypeViewParamsGroupsOutputDto> GetTypeViewParamsGroups(string typeName, string paramsName)
        {
            return _viewParamsSystem.GetTypeViewParamsGroups(typeName, paramsName).ReadToEnumerable<GetTypeViewParamsGroupsOutputDto>();
        }

        /// <summary>
        /// Разрешает или запрещает использование групп объектной безопасности указанного объекта отображения для настройки параметров отображения указанного типа объекта.
        /// </summary>
        [TestCoverage]
        [HttpPost("set-type-view-params-access")]
        public void SetTypeViewParamsAccess(SetTypeViewParamsAccessInputDto objectParams)
        {
            // IsAccessible decides whether the group is allowed or refused, and the same call
            // serves both.
            _viewParamsSystem.SetTypeViewParamsAccess(objectParams.TypeName, objectParams.ParamsName, objectParams.GroupName, objectParams.IsAccessible);
        }
    }
}
