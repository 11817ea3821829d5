/*
 * Models a named binary setting as an entity with an int id, rejecting null Name and Value and
 * recording the byte count at construction. Members are virtual so the lazy-loading proxy can
 * route them to a wrapped instance.
 */
using System;
using CSharpFunctionalExtensions;


namespace Welletec.Plm.AppServer.WebApi.Controllers.SystemSettings.Logic;

public class SystemSetting : Entity<int>
{
    private string _name = null!;
    /// <summary>
    /// Set only by the public constructor, so a 3-byte value gives 3. Later assignments to Value
    /// leave FileSize unchanged.
    /// </summary>
    private readonly long _fileSize;
    private byte[] _value = null!;

    public virtual string Name
    {
        get => _name;
        set
        {
            ArgumentNullException.ThrowIfNull(value, nameof(value));

            _name = value;
        }
    }

    public virtual long FileSize => _fileSize;

    public virtual byte[] Value
    {
        get => _value;
        set
        {
            ArgumentNullException.ThrowIfNull(value, nameof(Value));

            _value = value;
        }
    }

    /// <summary>
    /// An instance made this way has null Name and Value until something assigns them.
    /// </summary>
    protected SystemSetting()
    {
    }

    public SystemSetting(
        string name,
        byte[] value)
    {
        _name = name ?? throw new System.ArgumentNullException(nameof(name));
        _value = value ?? throw new System.ArgumentNullException(nameof(value));
        _fileSize = value.Length;
    }

    // Dto у сущности может и не быть, добавил для совместимости с предыдущим клиентом.
    public virtual SystemSettingDto ConvertToDto()
    {
        return new SystemSettingDto
        {
            Name = Name,
            FileSize = FileSize
        };
    }

    public virtual SystemSettingDto_V5 ConvertToDto_V5()
    {
        return new SystemSettingDto_V5
        {
            Id = Id,
            Name = Name,
            FileSize = FileSize
        };
    }
}
