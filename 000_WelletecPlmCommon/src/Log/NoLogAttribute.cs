namespace Welletec.Plm.Common.Log;

/// <summary> Marks a parameter whose value must not be written to the log (a password, for example). </summary>
[AttributeUsage(AttributeTargets.Parameter)]
public sealed class NoLogAttribute : Attribute
{
}
