using System;
using System.Collections.Generic;
using System.Linq;
using Welletec.Plm.AppServer.Common;
using Welletec.Plm.AppServer.Contracts.ConfigServer;
using Welletec.Plm.AppServer.WebApi.Attributes;
using Welletec.Plm.AppServer.WebApi.DTO.Measure;
using Welletec.Plm.AppServer.WebApi.Extensions;
using Asp.Versioning;
using Microsoft.AspNetCore.Http;
using Microsoft.AspNetCore.Mvc;

namespace Welletec.Plm.AppServer.WebApi.Controllers.Measure;

/// <summary>
/// Served only under API version 1.0, on the fixed route api/Measure.
/// </summary>
[ApiVersion("1.0")]
[Route("api/Measure")]
[Tags("Measure")]
public class MeasureControllerV1 : ApiController
{
	/// <summary>
	/// Protected, so derived controllers reach the same contract instance.
	/// </summary>
	protected readonly IMeasuresContract _measuresSystem;
	
	public MeasureControllerV1(IMeasuresContract measuresSystem)
	{
		_measuresSystem = measuresSystem;
	}
	
	
	/// <summary>
	/// Добавление измерения значения атрибута
	/// </summary>
	[TestCoverage("1.0", "2.0", "3.0")]
	[HttpPost("add-attr-measurement")]
	public int AddAttrMeasurement(AddAttrMeasurementInputDto item)
	{
		// The contract's result is cast to int and returned as is. This action does not turn
		// contract failures into HTTP status codes.
		return (int)_measuresSystem.AddAttrMeasurement(item.Attr, item.Measure, item.Default);
	}

	/// <summary>
	/// Добавление измерения значения атрибута связи между типами
	/// </summary>
	[TestCoverage("1.0", "2.0", "3.0")]
	[HttpPost("add-link-measurement")]
	public int AddLinkMeasurement(AddLinkMeasurementInputDto item)
	{
		return (int)_measuresSystem.AddLinkMeasurement(item.Parent, item.Child, item.Link, item.Measure, item.Default);
	}

	/// <summary>
	/// Создание измерения
	/// </summary>
	[TestCoverage("1.0", "2.0", "3.0")]
	[HttpPost("add-measure")]
	public int AddMeasure(AddMeasureInputDto item)
	{
		return (int)_measuresSystem.AddMeasure(item.Guid, item.Display);
	}

	/// <summary>
	/// Удаление измерения атрибута
	/// </summary>
	[TestCoverage("1.0", "2.0", "3.0")]
	[HttpDelete("del-attr-measurement")]
	public int DelAttrMeasurement(DelAttrMeasurementInputDto item)
	{
		return (int)_measuresSystem.DelAttrMeasurement(item.Attr, item.Measure);
	}

	/// <summary>
	/// Удаление измерения атрибута типа
	/// </summary>
	[TestCoverage("1.0", "2.0", "3.0")]
	[HttpDelete("del-link-measurement")]
	public int DelLinkMeasurement(DelLinkMeasurementInputDto item)
	{
		return (int)_measuresSystem.DelLinkMeasurement(item.Parent, item.Child, item.Link, item.Measure);
	}

	/// <summary>
	/// Удаление измерения
	/// </summary>
	[TestCoverage("1.0", "2.0", "3.0")]
	[HttpDelete("del-measure")]
	public int DelMeasure(int id)
	{
		// The id has no route template, so it binds from the query string.
		return (int)_measuresSystem.DelMeasure(id);
	}

	/// <summary>
	/// Изменение представления измерения
	/// </summary>
	[TestCoverage("1.0", "2.0", "3.0")]
	[HttpPut("edit-measure")]
	public int EditMeasure(EditMeasureInputDto item)
	{
		return (int)_measuresSystem.EditMeasure(item.Id, item.Guid, item.Display);
	}

	/// <summary>
	/// Список измерений
	/// </summary>
	[TestCoverage("1.0", "2.0", "3.0")]
	[HttpGet("get-measures")]
	public IEnumerable<GetMeasuresOutputDto> GetMeasures()
	{
		return _measuresSystem.GetMeasures().ReadToEnumerable<GetMeasuresOutputDto>();
	}

	/// <summary>
	/// Поиск типов по имени типа и связи
	/// </summary>
	[TestCoverage("1.0", "2.0", "3.0")]
	[HttpGet("get-type-type-entitys")]
	public IEnumerable<GetTypeTypeEntitysOutputDto> GetTypeTypeEntitys(int parentId, int childId, string linkName)
	{
		return _measuresSystem.GetTypeTypeEntitys(parentId, childId, linkName).ReadToEnumerable<GetTypeTypeEntitysOutputDto>();
	}

	/// <summary>
	/// Поиск атрибутов по названию атрибута
	/// </summary>
	[TestCoverage("1.0", "2.0", "3.0")]
	[HttpGet("get-attr-entitys")]
	public IEnumerable<GetAttrEntitysOutputDto> GetAttrEntitys(int idAttr)
	{
		return _measuresSystem.GetAttrEntitys(idAttr).ReadToEnumerable<GetAttrEntitysOutputDto>();
	}

	/// <summary>
	/// Выдать список основных единиц измерений величины по единице представления величины
	/// </summary>
	[TestCoverage("1.0", "2.0", "3.0")]
	[HttpGet("get-from-bo-nature")]
	public IEnumerable<GetFromBO_NatureOutputDto> GetFromBO_Nature()
	{
		return _measuresSystem.GetFromBO_Nature().ReadToEnumerable<GetFromBO_NatureOutputDto>();
	}

	/// <summary>
	/// Выдать список единиц представления величины по единице представления величины
	/// </summary>
	[TestCoverage("1.0", "2.0", "3.0")]
	[HttpGet("get-from-bo-unit")]
	public IEnumerable<GetFromBO_UnitOutputDto> GetFromBO_Unit()
	{
		return _measuresSystem.GetFromBO_Unit().ReadToEnumerable<GetFromBO_UnitOutputDto>();
	}

	/// <summary>
	/// Получение информации о единице измерения
	/// </summary>
	/// <param name="unitId">Идентификатор единицы измерения</param>
	[TestCoverage("1.0", "2.0", "3.0")]
	[HttpGet("unit")]
	public ActionResult<MeasureUnitOutputDto> GetUnit(string unitId)
	{
		// Only the first row is used. When there are no rows, the response is 404 with an empty
		// body.
		var value = _measuresSystem.GetUnit(unitId).ReadToEnumerable<MeasureUnitOutputDto>().FirstOrDefault();

		if (value == null)
		{
			return NotFound();
		}

		return value;
	}

    /// <summary>
	/// Получение всех единиц измерения
	/// </summary>
	[TestCoverage("1.0", "2.0", "3.0")]
    [HttpGet("units")]
	public IEnumerable<MeasureUnitOutputDto> GetUnits()
	{
		// ToList reads every row inside the action, before the response is written.
		var value = _measuresSystem.GetUnits().ReadToEnumerable<MeasureUnitOutputDto>().ToList();

		return value;
	}

	/// <summary>
	/// Получение единиц измерения величины по уникальному глобальному идентификатору объекта
	/// </summary>
	[ProducesResponseType<IEnumerable<MeasureUnitDto>>(StatusCodes.Status200OK)]
	[ProducesResponseType<string>(StatusCodes.Status404NotFound)]
	[HttpGet("{guid}/units")]
	public ActionResult<IEnumerable<MeasureUnitDto>> GetMeasureUnits([FromRoute] string guid)
	{
		// Any PdmException from the contract is reported as 404 naming the guid, whatever its
		// cause. Other exceptions propagate.
		IEnumerable<MeasureUnitDto> value;
		try
		{
			value = _measuresSystem.GetMeasureUnits(guid).ReadToEnumerable<MeasureUnitDto>().ToList();
		}
		catch (PdmException)
		{
			return NotFound($"Измеряемая сущность с уникальным глобальным идентификатором \"{guid}\" не существует");
		}
		
		return Ok(value);
	}
	
	/// <summary>
	/// Выдать список единиц измерения по обозначению
	/// </summary>
	[TestCoverage("1.0", "2.0", "3.0")]
	[HttpGet("units-by-designation")]
	public IEnumerable<MeasureUnitOutputDto> GetUnitsByDesignation(string designation)
	{
		var value = _measuresSystem.GetUnitsByDesignation(designation).ReadToEnumerable<MeasureUnitOutputDto>().ToList();

		return value;
	}

	/// <summary>
	/// Получение конвертированного значения
	/// </summary>
	[TestCoverage("1.0", "2.0", "3.0")]
	[HttpGet("converse-value")]
	public double GetConverseValue(string unitIdFrom, string unitIdTo, double value)
	{
		// The contract's result is cast to double. The conversion itself is done by the contract.
		return (double)_measuresSystem.ConvertUnitTo(unitIdFrom, unitIdTo, value);
	}
	
	/// <summary>
	/// Проверка работоспособности полинома
	/// </summary>
	[TestCoverage("1.0", "2.0", "3.0")]
	[HttpGet("polynom-health-status")]
	public ActionResult GetPolynomHealthStatus()
	{
		// Only Status.Available returns 200, with the enum member's name as the body. Every other
		// status returns 503 with no body.
		var status = _measuresSystem.CheckPolynomHealth();
		return status == ConfServerCommands.PolynomCommands.Status.Available 
			? Ok(nameof(ConfServerCommands.PolynomCommands.Status.Available)) 
			: StatusCode(503);
	}
}
