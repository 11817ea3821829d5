namespace Welletec.Plm.AppServer.Contracts.Attributes;

/// <summary>
/// Атрибут определяет, что метод не должен быть добавлен в WebApi.
/// </summary>
[AttributeUsage(AttributeTargets.Method, Inherited = false, AllowMultiple = false)]
public sealed class NotSupportedInWebApiAttribute : Attribute
{
}
