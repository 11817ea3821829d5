using Welletec.Plm.AppServer.WebApi.Logic;

namespace Welletec.Plm.AppServer.WebApi.Attributes
{
    /// <summary>
    /// Marks the API versions of an endpoint that automated tests cover (read by the endpoint analyzer).
    /// </summary>
    [AttributeUsage(AttributeTargets.Method, Inherited = false, AllowMultiple = false)]
    public sealed class TestCoverageAttribute : Attribute
    {
        public IReadOnlyList<SwaggerApiVersion> ApiVersions { get; }

        public IReadOnlyList<string> CaseIds { get; }

        public TestCoverageAttribute(params string[] apiVersions) : this(apiVersions, null)
        {
        }

        public TestCoverageAttribute(string[] apiVersions = null, string[] caseIds = null)
        {
            ApiVersions = (apiVersions ?? []).Select(v => new SwaggerApiVersion(v)).ToList();
            CaseIds = caseIds ?? [];
        }
    }
}
