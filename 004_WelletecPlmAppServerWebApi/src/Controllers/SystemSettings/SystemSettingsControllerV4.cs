/*
 * Exposes operations on named binary settings under api/v{version}/SystemSettings, serving API
 * versions 4.0 and 5.0 from one class. Actions with MapToApiVersion exist only in that version,
 * and the rest exist in both. Version 4 addresses settings by name and lists them without ids,
 * while version 5 adds id-based routes and returns the new id on create. Failed lookups return
 * 404, and name conflicts from CanCreate or CanUpdate return 409. Values are sent as octet-stream
 * files and read from form uploads into byte arrays.
 */
using CSharpFunctionalExtensions;
using Microsoft.AspNetCore.Http;
using Microsoft.AspNetCore.Mvc;
using Asp.Versioning;

using Welletec.Plm.AppServer.WebApi.Attributes;
using Welletec.Plm.AppServer.WebApi.Controllers.SystemSettings.Logic;
using Welletec.Plm.AppServer.WebApi.DTO.SystemSettings;
using Welletec.Plm.AppServer.WebApi.Utilities;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;

namespace Welletec.Plm.AppServer.WebApi.Controllers.SystemSettings;

[Tags("SystemSettings")]
[Route($"api/v{{version:apiVersion}}/SystemSettings")]
[Asp.Versioning.ApiVersion("4.0")]
[Asp.Versioning.ApiVersion("5.0")]
public class SystemSettingsControllerV4 : ApiController
{
    private readonly SystemSettingRepository _systemSettingRepository;

    public SystemSettingsControllerV4(
        SystemSettingRepository systemSettingRepository)
    {
        _systemSettingRepository = systemSettingRepository;
    }

    [Obsolete("Используй " + nameof(GetAllSystemSettings_V5))]
    [MapToApiVersion("4.0")]
    [ProducesResponseType<IEnumerable<SystemSettingDto>>(StatusCodes.Status200OK)]
    [HttpGet]
    public ActionResult<IEnumerable<SystemSettingDto>> GetAllSystemSettings()
    {
        // Listing only touches id, name and size, so no value bytes are fetched from the gateway.
        var entities = _systemSettingRepository.GetAll()
            .Select(x => x.ConvertToDto())
            .ToList();

        return Ok(entities);
    }

    [MapToApiVersion("5.0")]
    [ProducesResponseType<IEnumerable<SystemSettingDto_V5>>(StatusCodes.Status200OK)]
    [HttpGet]
    public ActionResult<IEnumerable<SystemSettingDto_V5>> GetAllSystemSettings_V5()
    {
        var entities = _systemSettingRepository.GetAll()
            .Select(x => x.ConvertToDto_V5())
            .ToList();

        return Ok(entities);
    }

    [MapToApiVersion("5.0")]
    [ProducesResponseType<SystemSettingDto_V5>(StatusCodes.Status200OK)]
    [ProducesResponseType<string>(StatusCodes.Status404NotFound)]
    [HttpGet("{id:int}")]
    public ActionResult<SystemSettingDto_V5> GetSystemSettingById(int id)
    {
        var result = _systemSettingRepository.GetById(id);

        if (result.IsFailure)
            return NotFound(result.Error);

        var dto = result.Value.ConvertToDto_V5();

        return Ok(dto);
    }

    [ProducesResponseType<FileContentResult>(StatusCodes.Status200OK)]
    [ProducesResponseType<string>(StatusCodes.Status404NotFound)]
    [HttpGet("{name}/value")]
    public IActionResult GetSystemSettingValue([FromRoute] string name)
    {
        var result = _systemSettingRepository.GetByName(name);
        if (result.IsFailure)
            return NotFound(result.Error);

        SystemSetting systemSetting = result.Value;

        // Reading Value here makes the proxy fetch the bytes from the gateway, and they are sent
        // as a generic binary download.
        return File(systemSetting.Value, "application/octet-stream");
    }

    [MapToApiVersion("5.0")]
    [ProducesResponseType<FileContentResult>(StatusCodes.Status200OK)]
    [ProducesResponseType<string>(StatusCodes.Status404NotFound)]
    [HttpGet("{id:int}/value")]
    public IActionResult GetSystemSettingValue_V5(int id)
    {
        var result = _systemSettingRepository.GetById(id);
        if (result.IsFailure)
            return NotFound(result.Error);

        SystemSetting systemSetting = result.Value;

        return File(systemSetting.Value, "application/octet-stream");
    }

    [Obsolete("Используй " + nameof(CreateSystemSetting_V5))]
    [MapToApiVersion("4.0")]
    [ProducesResponseType<string>(StatusCodes.Status409Conflict)]
    [HttpPost]
    public async Task<IActionResult> CreateSystemSetting([FromForm] CreateSystemSettingDto item)
    {
        // The name check runs before the upload is read, so a taken name returns 409 without
        // reading the file. Save checks again and throws if the name was taken in between.
        var canCreateResult = _systemSettingRepository.CanCreate(item.Name);

        if (canCreateResult.IsFailure)
            return Conflict(canCreateResult.Error);

        byte[] valueBytes = await item.Value.UnpackToBytesAsync();
        var systemSetting = new SystemSetting(
            item.Name,
            valueBytes);

        _systemSettingRepository.Save(systemSetting);

        // Version 4 create returns an empty 200; only the version 5 action exposes the new id.
        return Ok();
    }

    [MapToApiVersion("5.0")]
    [ProducesResponseType<int>(StatusCodes.Status200OK)]
    [ProducesResponseType<string>(StatusCodes.Status409Conflict)]
    [HttpPost]
    public async Task<ActionResult<int>> CreateSystemSetting_V5([FromForm] CreateSystemSettingDto item)
    {
        var canCreateResult = _systemSettingRepository.CanCreate(item.Name);

        if (canCreateResult.IsFailure)
            return Conflict(canCreateResult.Error);

        byte[] valueBytes = await item.Value.UnpackToBytesAsync();
        var systemSetting = new SystemSetting(
            item.Name,
            valueBytes);

        _systemSettingRepository.Save(systemSetting);

        // Save filled the store-assigned id into this object, and that id is what the client
        // receives.
        return Ok(systemSetting.Id);
    }

    [ProducesResponseType<string>(StatusCodes.Status404NotFound)]
    [HttpPut("{name}")]
    public async Task<IActionResult> UpdateSystemSettingValue(
        string name,
        [FromForm] UpdateSystemSettingValueDto item)
    {
        // This PUT by name is mapped in both versions and replaces only the value, never the name.
        var getResult = _systemSettingRepository.GetByName(name);

        if (getResult.IsFailure)
            return NotFound(getResult.Error);

        SystemSetting systemSetting = getResult.Value;
        byte[] valueBytes = await item.NewValue.UnpackToBytesAsync();
        // Assigning Value marks the proxy loaded, so the old bytes are never fetched. Save then
        // takes the update path with equal old and new names, so only the value is rewritten.
        systemSetting.Value = valueBytes;

        _systemSettingRepository.Save(systemSetting);

        return Ok();
    }

    [MapToApiVersion("5.0")]
    [ProducesResponseType<string>(StatusCodes.Status404NotFound)]
    [ProducesResponseType<string>(StatusCodes.Status409Conflict)]
    [HttpPatch("{id:int}")]
    public IActionResult UpdateSystemSettingName(int id, UpdateSystemSettingNameDto item)
    {
        var getResult = _systemSettingRepository.GetById(id);

        if (getResult.IsFailure)
            return NotFound(getResult.Error);

        SystemSetting systemSetting = getResult.Value;
        // The value is read under the stored name before the rename, so the save keeps it.
        _ = systemSetting.Value;
        systemSetting.Name = item.NewName;
        
        // Checked here so a conflict becomes a 409; Update repeats the same check and would throw
        // instead.
        var canUpdateResult = _systemSettingRepository.CanUpdate(systemSetting);
        if (canUpdateResult.IsFailure)
            return Conflict(canUpdateResult.Error);

        _systemSettingRepository.Save(systemSetting);

        return Ok();
    }

    [MapToApiVersion("5.0")]
    [ProducesResponseType<string>(StatusCodes.Status404NotFound)]
    [ProducesResponseType<string>(StatusCodes.Status409Conflict)]
    [HttpPut("{id:int}")]
    public async Task<IActionResult> ReplaceSystemSetting(
        int id,
        [FromForm] ReplaceSystemSettingDto item)
    {
        var getResult = _systemSettingRepository.GetById(id);

        if (getResult.IsFailure)
            return NotFound(getResult.Error);

        SystemSetting systemSetting = getResult.Value;
        // The proxy's Name setter first loads the old value under the stored name; the uploaded
        // bytes below then replace it.
        systemSetting.Name = item.NewName;

        // A conflict is reported before the new value is read from the form, and the renamed
        // instance is discarded without saving.
        var canUpdateResult = _systemSettingRepository.CanUpdate(systemSetting);
        if (canUpdateResult.IsFailure)
            return Conflict(canUpdateResult.Error);

        byte[] valueBytes = await item.NewValue.UnpackToBytesAsync();
        systemSetting.Value = valueBytes;

        // Update rewrites the value under the old stored name and then renames the entry to
        // NewName.
        _systemSettingRepository.Save(systemSetting);

        return Ok();
    }

    [ProducesResponseType<string>(StatusCodes.Status404NotFound)]
    [HttpDelete("{name}")]
    public IActionResult DeleteSystemSetting(string name)
    {
        var getResult = _systemSettingRepository.GetByName(name);

        if (getResult.IsFailure)
            return NotFound(getResult.Error);

        SystemSetting systemSetting = getResult.Value;

        // Delete checks the id again and removes the entry by the name just looked up.
        _systemSettingRepository.Delete(systemSetting);

        return Ok();
    }

    [MapToApiVersion("5.0")]
    [ProducesResponseType<string>(StatusCodes.Status404NotFound)]
    [HttpDelete("{id:int}")]
    public IActionResult DeleteSystemSetting(int id)
    {
        var getResult = _systemSettingRepository.GetById(id);

        if (getResult.IsFailure)
            return NotFound(getResult.Error);

        SystemSetting systemSetting = getResult.Value;

        _systemSettingRepository.Delete(systemSetting);

        return Ok();
    }
}
