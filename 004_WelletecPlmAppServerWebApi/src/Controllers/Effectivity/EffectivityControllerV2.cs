/*
 * Serves versions 2.0 to 5.0 of the Effectivity routes by extending EffectivityControllerV1, and
 * adds tree and linked-object actions mapped only to 4.0 and 5.0. Each action follows the same
 * path: it converts quick parameter DTOs into contract values, joins each list of link-type names
 * into one string separated by the control character (char)1, and calls the effectivity contract
 * through the base class's _effectivitySystem. It then maps the returned rows onto the V4 output
 * DTOs with ReadToEnumerable and returns them with 200. The by-configuration action first
 * validates its configuration version id and is the only action that can return 400.
 */
using Welletec.Plm.AppServer.Common;
using Welletec.Plm.AppServer.Contracts;
using Welletec.Plm.AppServer.WebApi.Attributes;
using Welletec.Plm.AppServer.WebApi.DTO.Effectivity;
using Welletec.Plm.AppServer.WebApi.Extensions;
using Welletec.Plm.Common.Extensions;
using Asp.Versioning;
using CSharpFunctionalExtensions;
using Microsoft.AspNetCore.Http;
using Microsoft.AspNetCore.Mvc;
using System.Collections.Generic;
using System.Linq;

namespace Welletec.Plm.AppServer.WebApi.Controllers.Effectivity
{
    /// <summary>
    /// Контроллер для работы с эффективностью
    /// </summary>
    [Tags("Effectivity")]
    [Route("api/v{version:apiVersion}/Effectivity")]
    [ApiVersion("2.0")]
    [ApiVersion("3.0")]
    [ApiVersion("4.0")]
    [ApiVersion("5.0")]
    public class EffectivityControllerV2 : EffectivityControllerV1
    {
        /// <summary>
        /// Конструктор экземпляра контроллера
        /// </summary>
        public EffectivityControllerV2(IEffectivityContract effectivityContract)
            : base(effectivityContract)
        {
        }

        /// <inheritdoc cref="EffectivityControllerV1.GetDynamicTree" />
        [MapToApiVersion("4.0")]
        [MapToApiVersion("5.0")]
        [ProducesResponseType(typeof(IEnumerable<GetDynamicTreeOutputDto_V4>), StatusCodes.Status200OK)]
        [HttpPost("get-dynamic-tree")]
        public ActionResult<IEnumerable<GetDynamicTreeOutputDto_V4>> GetDynamicTree_V4(
            GetDynamicTreeInputDto_V4 item)
        {
            // Converts each quick parameter DTO into the value type the contract expects; ToArray
            // builds the array before the call.
            var quickParameterValues = item.QuickParameterValues
                .Select(x => x.ConvertToQuickParameterValue()).ToArray();
            var downStructureLinkTypes = string.Join((char)1, item.VerticalDownLinkTypeNames);
            var upStructureLinkTypes = string.Join((char)1, item.VerticalUpLinkTypeNames);
            var horizontalLinkTypes = string.Join((char)1, item.HorizontalLinkTypeNames);

            // The output mode is passed as its integer value; the other arguments are passed
            // through from the DTO unchanged.
            var result = _effectivitySystem.GetDynamicTree(item.VersionId, item.RuleId, item.FinalProductId, item.Path,
                quickParameterValues, item.FixedContextId, downStructureLinkTypes, upStructureLinkTypes,
                horizontalLinkTypes, item.IsExactStructure, item.NeedAttributes, item.OnlyPassedVersions,
                (int)item.ObjectConfigurationOutputMode).ReadToEnumerable<GetDynamicTreeOutputDto_V4>();

            // The mapped rows are handed to Ok without a ToList, unlike GetDynamicLinkedObjects
            // below.
            return Ok(result);
        }

        /// <inheritdoc cref="EffectivityControllerV1.GetDynamicFullTree" />
        [MapToApiVersion("4.0")]
        [MapToApiVersion("5.0")]
        [ProducesResponseType(typeof(IEnumerable<GetDynamicFullTreeOutputDto_V4>), StatusCodes.Status200OK)]
        [HttpPost("get-dynamic-full-tree")]
        public ActionResult<IEnumerable<GetDynamicFullTreeOutputDto_V4>> GetDynamicFullTreeByMethod_V4(
            GetDynamicFullTreeInputDto_V4 item)
        {
            // Same conversion as in GetDynamicTree_V4; this method joins a single link-type list
            // instead of three separate directions.
            var quickParameterValues = item.QuickParameterValues
                .Select(x => x.ConvertToQuickParameterValue()).ToArray();

            // A single joined list covers all link types for the full tree, using the same (char)1
            // separator.
            var linkTypes = string.Join((char)1, item.LinkTypeNames);

            // The second argument is the configuration version id; 0 here selects the rule-based
            // path, while GetDynamicFullTreeByConfig_V4 passes its VersionConfId in this position.
            var result = _effectivitySystem
                    .GetDynamicFullTree(item.VersionId, 0, item.RuleId, item.FinalProductId, quickParameterValues,
                        linkTypes, item.IsExactStructure, item.IncludeRootRow, item.OnlyPassedVersions,
                        (int)item.ObjectConfigurationOutputMode)
                    .ReadToEnumerable<GetDynamicFullTreeOutputDto_V4>();

            return Ok(result);
        }

        /// <summary>
        /// Получает данные для дерева на дату.
        /// Конфигурация ведёт свой жизненный цикл (этапы жизненного цикла и пути согласования и жизненного цикла).
        /// Поэтому зависимость от переданных правила и даты отсутствует,
        /// таким образом, строки дерева получают переданные версии объектов конфигурации.
        /// Результирующие версии ограничиваются версией конечного изделия.
        /// </summary>
        /// <param name="item">Входные параметры.</param>
        /// <remarks>
        /// Запрос: {"VersionId":123456789, "VersionConfId":987654321, "IncludeRootRow": false, "LinkTypeNames": [],
        ///     "FinalProductId":123456789, "Path":"path", "OnlyPassedVersions":false, "ObjectConfigurationOutputMode":0}
        /// </remarks>
        /// <returns>Результат.</returns>
        [MapToApiVersion("4.0")]
        [MapToApiVersion("5.0")]
        [ProducesResponseType(typeof(IEnumerable<GetDynamicFullTreeOutputDto_V4>), StatusCodes.Status200OK)]
        [ProducesResponseType(typeof(string), StatusCodes.Status400BadRequest)]
        [HttpPost("get-dynamic-full-tree/by-configuration")]
        public ActionResult<IEnumerable<GetDynamicFullTreeOutputDto_V4>> GetDynamicFullTreeByConfig_V4(
            GetDynamicFullTreeByConfigInputDto_V4 item)
        {
            // Rejects zero and negative ids with 400 before any contract call, so the contract
            // never sees 0 in the configuration slot from this route.
            if (item.VersionConfId <= 0)
                return BadRequest("Идентификатор версии объекта конфигурации должен быть натуральным числом");

            // The link-type list is joined with the same (char)1 separator as in the other tree
            // actions.
            var linkTypes = string.Join((char)1, item.LinkTypeNames);

            // Rule id and final product id are passed as 0, quick parameters as an empty
            // collection, and IsExactStructure as false. The configuration version alone selects
            // the rows, as the summary above describes.
            var result = _effectivitySystem
                .GetDynamicFullTree(item.VersionId, item.VersionConfId, 0, 0, [], linkTypes, false,
                    item.IncludeRootRow, item.OnlyPassedVersions, (int)item.ObjectConfigurationOutputMode)
                .ReadToEnumerable<GetDynamicFullTreeOutputDto_V4>();

            return Ok(result);
        }

        /// <inheritdoc cref="EffectivityControllerV1.GetDynamicLinkedObjects" />
        [MapToApiVersion("4.0")]
        [MapToApiVersion("5.0")]
        [ProducesResponseType(typeof(IEnumerable<GetDynamicLinkedObjectsOutputDto_V4>), StatusCodes.Status200OK)]
        [HttpPost("get-dynamic-linked-objects")]
        public ActionResult<IEnumerable<GetDynamicLinkedObjectsOutputDto_V4>> GetDynamicLinkedObjects(
            GetDynamicLinkedObjectsInputDto_V4 item)
        {
            var quickParameterValues =
                item.QuickParameterValues.Select(x => x.ConvertToQuickParameterValue()).ToArray();
            // Same three-direction joining as in GetDynamicTree_V4, but this DTO's list properties
            // have no "Names" suffix.
            var downStructureLinkTypes = string.Join((char)1, item.VerticalDownLinkTypes);
            var upStructureLinkTypes = string.Join((char)1, item.VerticalUpLinkTypes);
            var horizontalLinkTypes = string.Join((char)1, item.HorizontalLinkTypes);

            // Unlike the tree action, this contract call takes no attributes flag and no
            // passed-versions flag.
            var result = _effectivitySystem.GetDynamicLinkedObjects(item.VersionId, item.RuleId, item.FinalProductId,
                    item.Path, quickParameterValues, item.FixedContextId,
                    downStructureLinkTypes, upStructureLinkTypes, horizontalLinkTypes, item.IsExactStructure,
                    (int)item.ObjectConfigurationOutputMode)
                .ReadToEnumerable<GetDynamicLinkedObjectsOutputDto_V4>().ToList();
            // ToList has already enumerated every row inside the action, so the response holds a
            // complete list.
            return Ok(result);
        }
    }
}
