namespace Welletec.Plm.AppServer.Contracts.Attributes;

/// <summary>
/// Атрибут определяет какие методы будут добавлены в WebApi.
/// </summary>
[AttributeUsage(AttributeTargets.Method, Inherited = false, AllowMultiple = false)]
public sealed class InWebApiAttribute : Attribute
{
}
