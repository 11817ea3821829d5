/*
 * Turns gateway rows into SystemSetting proxies and writes entities back through the gateway.
 * Lookups by id or name search the full list and return a failed Result with a message on no
 * match. Save creates or updates depending on whether the id is positive; both paths re-run the
 * name checks and throw InvalidOperationException on conflict.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using CSharpFunctionalExtensions;
using Welletec.Plm.AppServer.WebApi.Controllers.DisplayOptions.Logic.Common;

namespace Welletec.Plm.AppServer.WebApi.Controllers.SystemSettings.Logic;

public sealed class SystemSettingRepository
{
    private readonly ISystemSettingsGateway _systemSettingsGateway;

    public SystemSettingRepository(ISystemSettingsGateway systemSettingsGateway)
    {
        _systemSettingsGateway = systemSettingsGateway ?? throw new ArgumentNullException(nameof(systemSettingsGateway));
    }

    public IReadOnlyList<SystemSetting> GetAll()
    {
        return _systemSettingsGateway.GetSystemSettings().Select(Map).ToList();
    }

    public Result<SystemSetting> GetById(int id)
    {
        // Every lookup re-reads the whole list from the gateway, so the result reflects the store
        // at the moment of the call.
        SystemSettingDao? dao = _systemSettingsGateway.GetSystemSettings().FirstOrDefault(x => x.Id == id);
        if (dao is null)
            return Result.Failure<SystemSetting>($"Системная настройка с идентификатором {id} не существует");

        return Result.Success(Map(dao));
    }

    public Result<SystemSetting> GetByName(string name)
    {
        SystemSettingDao? dao = _systemSettingsGateway.GetSystemSettings().FirstOrDefault(x => x.Name == name);
        if (dao is null)
            return Result.Failure<SystemSetting>($"Системная настройка с именем \"{name}\" не существует");

        return Result.Success(Map(dao));
    }

    public void Save(SystemSetting systemSetting)
    {
        ArgumentNullException.ThrowIfNull(systemSetting, nameof(systemSetting));

        // Only a positive id leads to Update. A newly constructed SystemSetting still has the
        // default 0 and goes to Create.
        if (systemSetting.Id > 0)
            Update(systemSetting);
        else
            Create(systemSetting);
    }

    public Result CanCreate(string name)
    {
        Result<SystemSetting> getResult = GetByName(name);
        if (getResult.IsSuccess)
            return Result.Failure($"Системная настройка с именем \"{name}\" уже существует");

        return Result.Success();
    }

    private void Create(SystemSetting systemSetting)
    {
        Result canCreateResult = CanCreate(systemSetting.Name);
        if (canCreateResult.IsFailure)
            throw new InvalidOperationException(canCreateResult.Error);

        // Passing the same name as old and new makes the gateway write the value without a rename.
        _systemSettingsGateway.SetSystemSetting(systemSetting.Name, systemSetting.Name, systemSetting.Value);


        // The store assigns the id, so it is read back by name and copied into the caller's
        // object. If the row is not found, Value on the failed Result throws.
        SystemSetting insertedSetting = GetByName(systemSetting.Name).Value;

        EntityReflectionHelper.SetIntId(systemSetting, insertedSetting.Id);
    }

    public Result CanUpdate(SystemSetting systemSetting)
    {
        ArgumentNullException.ThrowIfNull(systemSetting, nameof(systemSetting));

        Result<SystemSetting> getResult = GetByName(systemSetting.Name);
        // A hit with the same id means the name is unchanged. Id 5 keeping "A" passes, while id 5
        // taking "B" fails when id 7 already holds "B".
        if (getResult.IsSuccess && getResult.Value.Id != systemSetting.Id)
            return Result.Failure($"Системная настройка с именем \"{systemSetting.Name}\" уже существует");

        return Result.Success();
    }

    private void Update(SystemSetting systemSetting)
    {
        Result<SystemSetting> getByIdResult = GetById(systemSetting.Id);
        if (getByIdResult.IsFailure)
            throw new InvalidOperationException(getByIdResult.Error);

        // Loaded fresh by id, so its Name is still the stored one even after the caller renamed
        // its own instance. The gateway uses that stored name as the entry to write and rename.
        SystemSetting oldSystemSetting = getByIdResult.Value;
        Result canUpdateResult = CanUpdate(systemSetting);
        if (canUpdateResult.IsFailure)
            throw new InvalidOperationException(canUpdateResult.Error);

        _systemSettingsGateway.SetSystemSetting(oldSystemSetting.Name, systemSetting.Name, systemSetting.Value);
    }

    public void Delete(SystemSetting systemSetting)
    {
        ArgumentNullException.ThrowIfNull(systemSetting, nameof(systemSetting));

        Result<SystemSetting> getResult = GetById(systemSetting.Id);
        if (getResult.IsFailure)
            throw new InvalidOperationException(getResult.Error);

        // The existence check is by id, but the gateway deletes by the passed entity's name.
        _systemSettingsGateway.DeleteSystemSetting(systemSetting.Name);
    }

    private SystemSetting Map(SystemSettingDao dao)
    {
        SystemSetting systemSetting = EntityReflectionHelper.CreateIntEntity<SystemSetting>();
        EntityReflectionHelper.SetIntId(systemSetting, dao.Id);
        EntityReflectionHelper.SetValueToFieldByPropertyIntEntity(systemSetting, nameof(systemSetting.Name), dao.Name);
        EntityReflectionHelper.SetValueToFieldByPropertyIntEntity(systemSetting, nameof(systemSetting.FileSize), dao.FileSize);

        // The value is left unloaded here; the proxy fetches it on first read.
        var proxy = new SystemSettingProxy(systemSetting, _systemSettingsGateway);

        return proxy;
    }
}
