/*
 * Adapts the settings contract to the gateway interface. The list comes back as mapped DAO rows
 * and values as raw bytes, while writes, renames and deletions go through the contract's setter
 * and rename calls.
 */
using System.Collections.Generic;
using System.Linq;
using Welletec.Plm.AppServer.Contracts;
using Welletec.Plm.AppServer.WebApi.Extensions;

namespace Welletec.Plm.AppServer.WebApi.Controllers.SystemSettings.Logic;

public sealed class ContractSystemSettingsGateway : ISystemSettingsGateway
{
    private readonly ISystemSettingsContract _systemSettings;

    public ContractSystemSettingsGateway(ISystemSettingsContract systemSettings)
    {
        _systemSettings = systemSettings ?? throw new System.ArgumentNullException(nameof(systemSettings));
    }

    public IReadOnlyList<SystemSettingDao> GetSystemSettings()
    {
        return _systemSettings.GetSystemSettingsList().ReadToEnumerable<SystemSettingDao>().ToList();
    }

    public byte[] GetSystemSettingValue(string name)
    {
        return _systemSettings.GetSystemSettings(name);
    }

    public void SetSystemSetting(string oldName, string newName, byte[] value)
    {
        // The value is written under the existing name before any rename, so the rename moves the
        // already updated entry. For a create both names are equal and only this call runs.
        _systemSettings.SetSystemSettings(oldName, value);

        // The comparison is ordinal, so a change of letter case alone, "A" to "a", still triggers
        // a rename.
        if (oldName != newName)
            _systemSettings.SetSystemSettingName(oldName, newName);
    }

    public void DeleteSystemSetting(string name)
    {
        // Deletion uses the same setter as writes, passing null as the value.
        _systemSettings.SetSystemSettings(name, null);
    }
}
