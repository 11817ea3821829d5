using System;

namespace Welletec.Plm.AppServer.WebApi.Attributes
{
    /// <summary>
    /// Отметка метода к прохождению проверки на наличие специальных атрибутов для документации
    /// </summary>
    [AttributeUsage(AttributeTargets.Method, Inherited = false, AllowMultiple = false)]
    public sealed class DocumentationIsVerifiedAttribute : Attribute
    {
        /// <summary>
        /// Parameterless constructor only; the attribute carries no data, and its presence on a
        /// method is the whole signal.
        /// </summary>
        public DocumentationIsVerifiedAttribute() { }
    }
}
