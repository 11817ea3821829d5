using Welletec.Plm.AppServer.Contracts;
using Welletec.Plm.AppServer.WebApi.DTO.ObjectPrivileges;
using Welletec.Plm.AppServer.WebApi.Extensions;
using Asp.Versioning;
using Microsoft.AspNetCore.Http;
using Microsoft.AspNetCore.Mvc;

using System.Collections.Generic;
using System.Linq;

namespace Welletec.Plm.AppServer.WebApi.Controllers.ObjectPrivileges
{
    /// <summary>
    /// Version 1.0 answers only on this unversioned route. The derived controller serves the same
    /// actions on a versioned route.
    /// </summary>
    [Tags("ObjectPrivileges")]
    [Route("api/ObjectPrivileges")]
    [ApiVersion("1.0")]
    public class ObjectPrivilegesControllerV1 : ApiController
    {
        /// <summary>
        /// Protected so the derived controller can reach the same contract for its own actions.
        /// </summary>
        protected readonly IObjectPrivilegesContract _objectPrivilegesSystem;

        public ObjectPrivilegesControllerV1(IObjectPrivilegesContract objectPrivilegesSystem)
        {
            _objectPrivilegesSystem = objectPrivilegesSystem;
        }

        /// <summary>
        /// Получить информацию о привилегиях по версиям(group +roles)
        /// </summary>
        /// <param name="ids">список идентификаторов объектов в формате строки ("id,id,..."</param>
        [HttpGet("get-info-about-versions-privileges-2")]
        public IEnumerable<GetInfoAboutVersionsPrivileges2OutputDto> GetInfoAboutVersionsPrivileges2(
            string ids)
        {
            return _objectPrivilegesSystem.GetInfoAboutVersionsPrivileges2(ids).ReadToEnumerable<GetInfoAboutVersionsPrivileges2OutputDto>();
        }

        /// <summary>
        /// Изменить права/привилегии для указанной версии, которое обновляет права в представлении v_priv_version_permission
        /// ипосле всех манипуляций с правами(добавление/удаление прав вручную или из шаблонов), обновляет доп.
        /// привилегии(scheme_object/scheme_group... таблицы) с которыми на клиенте вычисляются уже итоговые привилегии
        /// </summary>
        [HttpPost("up-grant-on-version-2")]
        public IActionResult UpGrantOnVersion2([FromBody] UpGrantOnVersion2InputDto objectParams)
        {
            _objectPrivilegesSystem.UpGrantOnVersion2(objectParams.Type, objectParams.Product, objectParams.Version,
                objectParams.VersionId, objectParams.IdSubject, objectParams.SubjectType, objectParams.Privileges, objectParams.Delete);
            return Ok();
        }

        /// <summary>
        /// Обновление прав доступа (v_priv_version_permission) для соотвествующего объекта (версии)
        /// на основе переданных параметров
        /// </summary>
        /// <param name="objectParams">объект с данными для обновления прав</param>
        [HttpPost("grant-rights-for-objects-2")]
        [ProducesResponseType(typeof(List<GrantRightsForObjects2OutputDto>), StatusCodes.Status200OK)]
        public IActionResult GrantRightsForObjects2([FromBody] GrantRightsForObjects2InputDto objectParams)
        {
            // A null Objects list throws here from Select. An empty list sends an empty array to
            // the contract.
            var objectParam = objectParams.Objects.Select(o =>
            {
                // The contract receives plain string arrays, so only this position order (version,
                // subject, subject type, access) ties each value to its meaning.
                return new[] { o.VersionId.ToString(), o.SubjectId.ToString(), o.SubjectType.ToString(), o.Access.ToString() };
            }).ToArray();

            // ToList makes the result enumerate inside the action rather than during response
            // serialization.
            return Ok(_objectPrivilegesSystem.GrantRightsForObjects2(objectParam).ReadToEnumerable<GrantRightsForObjects2OutputDto>().ToList());
        }

        /// <summary>
        /// Обновление прав доступа  для соотвествующего объекта (версии) на основе переданных параметров -
        /// удаление строк из v_priv_version_permission
        /// </summary>
        /// <param name="objectParams">объект с данными для обновления прав</param>
        [HttpPost("revoke-rights-for-objects-2")]
        [ProducesResponseType(typeof(List<RevokeRightsForObjects2OutputDto>), StatusCodes.Status200OK)]
        public IActionResult RevokeRightsForObjects2([FromBody] RevokeRightsForObjects2InputDto objectParams)
        {
            var objectParam = objectParams.Objects.Select(o =>
            {
                // Revoking carries no access level. Each entry is only version, subject and
                // subject type, in that order.
                return new[] { o.VersionId.ToString(), o.SubjectId.ToString(), o.SubjectType.ToString() };
            }).ToArray();

            return Ok(_objectPrivilegesSystem.RevokeRightsForObjects2(objectParam).ReadToEnumerable<RevokeRightsForObjects2OutputDto>().ToList());
        }
    }
}
