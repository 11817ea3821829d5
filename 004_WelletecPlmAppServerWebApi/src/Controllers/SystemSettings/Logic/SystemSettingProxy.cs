/*
 * Wraps a SystemSetting that holds id, name and size, and fetches the value bytes from the gateway
 * only on first read. After that, the bytes are kept in the wrapped instance.
 */
using System;
using Welletec.Plm.AppServer.WebApi.Controllers.DisplayOptions.Logic.Common;

namespace Welletec.Plm.AppServer.WebApi.Controllers.SystemSettings.Logic;

/// <summary>
/// The proxy's own base fields stay unset, so every overridden member, including both DTO
/// conversions, reads from the subject instead.
/// </summary>
public sealed class SystemSettingProxy : SystemSetting, IEntityProxy<SystemSetting, int>
{
    private readonly SystemSetting _subject;
    private readonly ISystemSettingsGateway _systemSettingsGateway;
    /// <summary>
    /// False until the value is fetched or assigned; once true, the gateway is not queried again.
    /// </summary>
    private bool _valueIsInitialized;

    public SystemSetting Subject => _subject;

    public SystemSettingProxy(SystemSetting subject, ISystemSettingsGateway systemSettingsGateway)
    {
        _subject = subject ?? throw new ArgumentNullException(nameof(subject));
        _systemSettingsGateway = systemSettingsGateway ?? throw new ArgumentNullException(nameof(systemSettingsGateway));
    }

    public override int Id => _subject.Id;

    public override string Name
    {
        get => _subject.Name;
        set
        {
            _ = Value;
            _subject.Name = value;
        }
    }

    public override long FileSize => _subject.FileSize;

    public override byte[] Value
    {
        get
        {
            if (_valueIsInitialized) return _subject.Value;

            // The fetch uses the current Name; a rename loads the value first, so it is always
            // looked up under the stored name.
            byte[] value = _systemSettingsGateway.GetSystemSettingValue(Name);
            // The fetched bytes go into the subject's backing field through the reflection helper,
            // so later reads come from the subject.
            EntityReflectionHelper.SetValueToFieldByPropertyIntEntity(_subject, nameof(Value), value);

            _valueIsInitialized = true;

            return value;
        }
        set
        {
            _subject.Value = value;
            // An assigned value counts as loaded, so a later read returns it without a gateway
            // call.
            _valueIsInitialized = true;
        }
    }

    public override SystemSettingDto ConvertToDto()
    {
        return _subject.ConvertToDto();
    }

    public override SystemSettingDto_V5 ConvertToDto_V5()
    {
        return _subject.ConvertToDto_V5();
    }
}
