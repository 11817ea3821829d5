/*
 * Exposes measurement-unit configuration as HTTP endpoints that forward to the injected
 * IMeasuresContract: units of measure, their binding to attributes and links, unit lookups and
 * value conversion. Write actions take a DTO from the JSON body and return the contract's integer
 * unchanged. Read actions map the contract's result into output DTOs with ReadToEnumerable. Only
 * two actions shape the HTTP response themselves: GetUnit answers 404 when no row is mapped, and
 * GetPolynomHealthStatus turns the contract's health status into 200 or 503.
 */
using Asp.Versioning;
using Microsoft.AspNetCore.Http;
using Microsoft.AspNetCore.Mvc;
using Welletec.Plm.AppServer.WebApi.Extensions;
using Welletec.Plm.AppServer.WebApi.Attributes;
using Welletec.Plm.AppServer.WebApi.DataModel.Document;
using Welletec.Plm.AppServer.WebApi.DTO.System;
using Welletec.Plm.AppServer.WebApi.DTO.Measure;
using ICheckoutsContract = Welletec.Plm.AppServer.Contracts.ServiceContracts.DocumentsModule.ICheckoutsContract;
using Enumerable = System.Linq.Enumerable;
using MeasureObject = Welletec.Plm.AppServer.WebApi.DataModel.Measure;
using Welletec.Plm.AppServer.Contracts.ConfigServer;

namespace Welletec.Plm.AppServer.WebApi.Controllers.ServiceContracts.ConfigServer
{
    /// <summary>
    /// Unlike IntegrationController, the path has no version segment, so routes are plain
    /// api/Measure/..., as in the sample further down. Only version 1.0 is declared.
    /// </summary>
    [Route("api/[controller]")]
    [ApiController]
    [ApiVersion("1.0")]
    public class MeasureController : ApiController
    {
        /// <summary>
        /// This is the controller's only dependency, assigned once by the constructor and read by
        /// every action.
        /// </summary>
        private readonly IMeasuresContract _measuresSystem;

        public MeasureController(IMeasuresContract measuresSystem)
        {
            _measuresSystem = measuresSystem;
        }

        #region Measure
        /// <summary>
        /// Добавляет единицу измерения для атрибута
        /// </summary>
        [TestCoverage]
        [HttpPost("add-attr-measurement")]
        public int AddAttrMeasurement(AddAttrMeasurementInputDto item)
        {
            // Attr, Measure and Default are passed positionally, and Default is forwarded exactly
            // as received.
            return _measuresSystem.AddAttrMeasurement(item.Attr, item.Measure, item.Default);
        }

        /// <summary>
        /// Добавляет единицу измерения для связи
        /// </summary>
        [TestCoverage]
        [HttpPost("add-link-measurement")]
        public int AddLinkMeasurement(AddLinkMeasurementInputDto item)
        {
            // The link is identified by Parent, Child and Link, the same triple that
            // GetTypeTypeEntitys takes as parentId, childId and linkName.
            return _measuresSystem.AddLinkMeasurement(item.Parent, item.Child, item.Link, item.Measure, item.Default);
        }

        /// <summary>
        /// Добавляет единицу измерения
        /// </summary>
        [TestCoverage]
        [HttpPost("add-measure")]
        public int AddMeasure(AddMeasureInputDto item)
        {
            return _measuresSystem.AddMeasure(item.Guid, item.Display);
        }

        /// <summary>
        /// Удаляет единицу измерения для атрибута
        /// </summary>
        [TestCoverage]
        [HttpDelete("del-attr-measurement")]
        public int DelAttrMeasurement(DelAttrMeasurementInputDto item)
        {
            return _measuresSystem.DelAttrMeasurement(item.Attr, item.Measure);
        }

        /// <summary>
        /// Удаляет единицу измерения для связи
        /// </summary>
        [TestCoverage]
        [HttpDelete("del-link-measurement")]
        public int DelLinkMeasurement(DelLinkMeasurementInputDto item)
        {
            return _measuresSystem.DelLinkMeasurement(item.Parent, item.Child, item.Link, item.Measure);
        }

        /// <summary>
        /// Удаляет единицу измерения
        /// </summary>
        [TestCoverage]
        [HttpDelete("del-measure")]
        public int DelMeasure(int id)
        {
            // Unlike the other delete routes, id is a scalar bound from the query string with no
            // body, as in DELETE api/Measure/del-measure?id=5.
            return _measuresSystem.DelMeasure(id);
        }

        /// <summary>
        /// Обновляет единицу измерения
        /// </summary>
        [TestCoverage]
        [HttpPut("edit-measure")]
        public int EditMeasure(EditMeasureInputDto item)
        {
            return _measuresSystem.EditMeasure(item.Id, item.Guid, item.Display);
        }

        /// <summary>
        /// Выводит единицы измерения
        /// </summary>
        [TestCoverage]
        [HttpGet("get-measures")]
        public IEnumerable<GetMeasuresOutputDto> GetMeasures()
        {
            var coll = _measuresSystem.GetMeasures().ReadToEnumerable<GetMeasuresOutputDto>();
            return coll;
        }

        /// <summary>
        /// Выводит данные ед. измерения для связи
        /// </summary>
        [TestCoverage]
        [HttpGet("get-type-type-entitys")]
        public IEnumerable<GetTypeTypeEntitysOutputDto> GetTypeTypeEntitys(int parentId, int childId, string? linkName)
        {
            // linkName is nullable, so it may be left out of the query and null is forwarded,
            // while parentId and childId are plain ints.
            var coll = _measuresSystem.GetTypeTypeEntitys(parentId, childId, linkName).ReadToEnumerable<GetTypeTypeEntitysOutputDto>();
            return coll;
        }

        /// <summary>
        /// Выводит данные ед. измерения для атрибута
        /// </summary>
        [TestCoverage]
        [HttpGet("get-attr-entitys")]
        public IEnumerable<GetAttrEntitysOutputDto> GetAttrEntitys(int idAttr)
        {
            var coll = _measuresSystem.GetAttrEntitys(idAttr).ReadToEnumerable<GetAttrEntitysOutputDto>();
            return coll;
        }

        /// <summary>
        /// Выводит natures
        /// </summary>
        [TestCoverage]
        [HttpGet("get-from-bo-nature")]
        public IEnumerable<GetFromBO_NatureOutputDto> GetFromBO_Nature()
        {
            var coll = _measuresSystem.GetFromBO_Nature().ReadToEnumerable<GetFromBO_NatureOutputDto>();
            return coll;
        }

        /// <summary>
        /// Выводит units
        /// </summary>
        [TestCoverage]
        [HttpGet("get-from-bo-unit")]
        public IEnumerable<GetFromBO_UnitOutputDto> GetFromBO_Unit()
        {
            var coll = _measuresSystem.GetFromBO_Unit().ReadToEnumerable<GetFromBO_UnitOutputDto>();
            return coll;
        }

        [TestCoverage]
        [HttpGet("unit")]
        public ActionResult<MeasureUnitOutputDto> GetUnit(string unitId)
        {
            // Only the first mapped row is used. Any extra rows are ignored, and an empty result
            // gives null.
            var unit = _measuresSystem.GetUnit(unitId).ReadToEnumerable<MeasureUnitOutputDto>().FirstOrDefault();
            if (unit is null)
            {
                // When no unit matches, the response is a 404 rather than a 200 with an empty
                // body.
                return NotFound();
            }
            // The DTO converts implicitly to ActionResult<MeasureUnitOutputDto>, which produces a
            // 200 with the unit as JSON.
            return unit;
        }

        [TestCoverage]
        [HttpGet("units")]
        public IEnumerable<MeasureUnitOutputDto> GetUnits()
        {
            // ToList runs the mapping here, so the whole sequence is read before the response is
            // written.
            var collection = _measuresSystem.GetUnits().ReadToEnumerable<MeasureUnitOutputDto>().ToList();
            return collection;
        }

        [TestCoverage]
        [HttpGet("units-by-designation")]
        public IEnumerable<MeasureUnitOutputDto> GetUnitsByDesignation(string designation)
        {
            // This materialises the list the same way as GetUnits, filtered by designation. When
            // nothing is mapped, the response is an empty array, not a 404.
            var collection = _measuresSystem.GetUnitsByDesignation(designation).ReadToEnumerable<MeasureUnitOutputDto>().ToList();
            return collection;
        }

        /// <summary>
        /// Конвертирует значения величин из одной ед. измерения в другую
        /// </summary>
        [TestCoverage]
        [HttpGet("converse-value")]
        public double GetConverseValue(string unitIdFrom, string unitIdTo, double value)
        {
            // All three arguments come from the query string, for example unitIdFrom, unitIdTo and
            // value=2.5. The contract's double is returned directly, and no lookup or 404 handling
            // is done here.
            return _measuresSystem.ConvertUnitTo(unitIdFrom, unitIdTo, value);
        }

        /// <summary>
        /// Проверяет полином на доступность и возвращает информацию о его состоянии
        /// </summary>
        /// <remarks>
        /// Sample request:
        ///
        ///     GET /api/Measure/polynom-health-status
        ///     
        /// </remarks>
        /// <response code="200">Полином доступен</response>
        /// <response code="503">Полином недоступен</response>
        [TestCoverage]
        [HttpGet("polynom-health-status")]
        public ActionResult GetPolynomHealthStatus()
        {
            // The contract is asked on every request, and nothing is cached between calls.
            var status = _measuresSystem.CheckPolynomHealth();
            // Only PolynomHealthStatuses.Available gives a 200 with the text "Available". Every
            // other value gives a 503 with no body, so any enum member added later will also map
            // to 503.
            if(status == PolynomHealthStatuses.Available)
                return Ok("Available");
            else
                return StatusCode(StatusCodes.Status503ServiceUnavailable);
        }
        #endregion Measure
    }
}
