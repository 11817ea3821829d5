using Welletec.Plm.AppServer.WebApi.Logic;

namespace Welletec.Plm.AppServer.WebApi.Attributes
{
    /// <summary>
    /// Shows the action in the API explorer and Swagger only for the versions named by these attributes;
    /// the other versions the controller answers hide it (IgnoreApiExceptVersionToDocumentFilter).
    /// </summary>
    [AttributeUsage(AttributeTargets.Method, Inherited = true, AllowMultiple = true)]
    public sealed class IgnoreApiExceptVersionToAttribute : Attribute
    {
        public SwaggerApiVersion Version { get; }

        public IgnoreApiExceptVersionToAttribute(string version)
        {
            Version = new SwaggerApiVersion(version);
        }
    }
}
