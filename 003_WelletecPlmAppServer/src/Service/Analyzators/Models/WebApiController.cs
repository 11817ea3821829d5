/*
 * Builds a catalogue of Web API controllers, their endpoints and the API versions each endpoint
 * serves, all read by reflection from controller types and action methods. A WebApiController is
 * created from a controller type and receives Endpoint objects through AddEndpoint. AddEndpoint
 * drops endpoints that have no versions and merges endpoints that share a route and HTTP verb.
 * Each Endpoint works out its versions from controller and method attributes and holds one
 * ApiVersion per version, which reports status, test coverage and documentation flags. Names,
 * routes, verbs and flags are computed from attributes on first read and then cached, and Sort
 * orders versions and routes in place.
 */
using System.Reflection;
using System.Text.Json.Serialization;
using Welletec.Plm.AppServer.WebApi.Attributes;
using Welletec.Plm.AppServer.WebApi.Logic;
using Asp.Versioning;
using CSharpFunctionalExtensions;
using Microsoft.AspNetCore.Mvc;
using Microsoft.AspNetCore.Mvc.Routing;

namespace Welletec.Plm.AppServer.Service.Analyzators.Models;

/// <summary>
/// Equality rests only on Name, so two controller types that produce the same display name count as
/// the same controller.
/// </summary>
public sealed class WebApiController : ValueObject
{
    private readonly Type _type;
    private List<Endpoint> _endpoints = [];
    private string? _name;
    public string Name
    {
        get
        {
            // The name is cached, so the reflection below runs once per instance.
            if (_name == null)
            {
                // Every occurrence of "Controller" is removed, not only a trailing one.
                var name = _type.Name.Replace("Controller", "");

                var route = _type.GetCustomAttributes<RouteAttribute>().FirstOrDefault();
                // A route with a fixed template adds its last segment in brackets, so
                // OrdersController with template api/v1/orders-old gives "Orders (orders-old)". A
                // template using the [controller] token adds nothing.
                if (route != null && route.Template.Contains("[controller]") == false)
                {
                    var last = route.Template.LastIndexOf('/');
                    name += " (" + route.Template.Substring(last + 1) + ")";
                }
                _name = name;
            }
            return _name;
        }
    }

    public IReadOnlyList<Endpoint> Endpoints => _endpoints;

    public void AddEndpoint(Endpoint endpoint)
    {
        // An endpoint left with no versions after the attribute filtering in
        // GetSupportedApiVersions is dropped.
        if (!endpoint.ApiVersions.Any())
        {
            return;
        }

        // Equal means the same Route and HttpMethod, so several actions mapped to one route and
        // verb collapse into a single entry.
        var existingEndpoint = _endpoints.FirstOrDefault(e => e.Equals(endpoint));
        if (existingEndpoint == null)
        {
            _endpoints.Add(endpoint);
        }
        else
        {
            MergeEndpoints(existingEndpoint, endpoint);
        }
    }

    private void MergeEndpoints(Endpoint existing, Endpoint newEndpoint)
    {
        foreach (var newVersion in newEndpoint.ApiVersions)
        {
            // A version that the new method claims explicitly through MapToApiVersion replaces the
            // existing entry, so that version then reports the new method's attributes. Any other
            // version is added only if it is not yet present.
            var isMapped = newEndpoint.Method.GetCustomAttributes<MapToApiVersionAttribute>().Any(a => a.Versions.Any(v => v.ToString() == newVersion.Version));
            if (isMapped)
            {
                // The old entry has to be removed first, because AddApiVersion ignores a version
                // whose string already exists.
                existing.RemoveApiVersion(newVersion.Version);
                existing.AddApiVersion(newVersion);
            }
            else if (!existing.ApiVersions.Any(v => v.Version == newVersion.Version))
            {
                existing.AddApiVersion(newVersion);
            }
        }
    }

    public void Sort()
    {
        foreach (var endpoint in _endpoints)
        {
            endpoint.Sort();
        }
        // Each endpoint's versions are sorted first, then the endpoints are ordered by route
        // string. Endpoints added later are appended unsorted.
        _endpoints = [.. _endpoints.OrderBy(e => e.Route)];
    }

    public WebApiController(Type type)
    {
        if (IsController(type) == false)
        {
            throw new InvalidOperationException(type.FullName + " не является типом контроллера");
        }
        _type = type;
    }

    public static bool IsController(Type type)
    {
        ArgumentNullException.ThrowIfNull(type, nameof(type));
        // A type counts as a controller when it or a base type carries ApiControllerAttribute. The
        // shared base ApiController type itself is excluded.
        return type.GetCustomAttribute<ApiControllerAttribute>(true) != null
            && type != typeof(Welletec.Plm.AppServer.WebApi.Controllers.ApiController);
    }

    protected override IEnumerable<object> GetEqualityComponents()
    {
        yield return Name;
    }

    /// <summary>
    /// Equality uses Route and HttpMethod, both computed lazily from the action method.
    /// </summary>
    public sealed class Endpoint : ValueObject
    {
        private readonly MethodInfo _method;
        private string? _route;
        private string? _httpMethod;
        private List<ApiVersion> _apiVersions = [];

        [JsonIgnore]
        public MethodInfo Method => _method;
        public string Route
        {
            get
            {
                if (_route == null)
                {
                    // Only attributes declared on the method itself are read, and no
                    // controller-level route is combined in. A Route attribute wins over an HTTP
                    // verb attribute's template, and a method with neither gets an empty route.
                    var routeAttributes = _method.GetCustomAttributes<RouteAttribute>(inherit: false);
                    var httpMethodAttributes = _method.GetCustomAttributes<HttpMethodAttribute>(inherit: false);
                    string template = string.Empty;
                    if (routeAttributes.Any())
                    {
                        template = routeAttributes.First().Template;
                    }
                    else if (httpMethodAttributes.Any())
                    {
                        template = httpMethodAttributes.First().Template ?? string.Empty;
                    }

                    _route = ProcessRouteTemplate(template);
                }
                return _route;
            }
        }

        private string ProcessRouteTemplate(string template)
        {
            if (string.IsNullOrEmpty(template))
            {
                return string.Empty;
            }

            // A template without the [action] token is returned unchanged.
            if (!template.Contains("[action]"))
            {
                return template;
            }
            var actionName = GetActionName(_method.Name);
            return template.Replace("[action]", actionName);
        }

        private static string GetActionName(string methodName)
        {
            if (string.IsNullOrEmpty(methodName))
            {
                return string.Empty;
            }
            // The Async suffix is stripped only when something remains, and then the first letter
            // is lowered. GetItemsAsync becomes getItems, while a method named just Async becomes
            // async.
            if (methodName.EndsWith("Async") && methodName.Length > 5)
            {
                methodName = methodName[..^5];
            }
            if (methodName.Length == 1)
            {
                return methodName.ToLower();
            }
            var first = char.ToLowerInvariant(methodName[0]);
            return first + methodName[1..];
        }

        public string HttpMethod
        {
            get
            {
                if (_httpMethod == null)
                {
                    var httpMethod = _method.GetCustomAttributes<HttpMethodAttribute>(inherit: false);
                    // Verbs from all verb attributes are merged without duplicates and joined by
                    // newlines, so [HttpGet] plus [HttpHead] gives GET and HEAD on two lines. A
                    // method with only a Route attribute defaults to GET.
                    var distinctedHttpMethods = httpMethod.SelectMany(hm => hm.HttpMethods).Distinct();

                    _httpMethod = string.Join(Environment.NewLine, distinctedHttpMethods);

                    if (string.IsNullOrWhiteSpace(_httpMethod))
                    {
                        _httpMethod = "GET";
                    }
                }
                return _httpMethod;
            }
        }

        public IReadOnlyList<ApiVersion> ApiVersions => _apiVersions;

        public Endpoint(Type type, MethodInfo method)
        {
            if (IsController(type) == false)
            {
                throw new InvalidOperationException(type.FullName + " не является типом контроллера");
            }

            if (!IsEndpoint(method))
            {
                throw new InvalidOperationException(method.Name + " не является конечной точкой контроллера");
            }

            _method = method;

            // Versions are fixed at construction, and each gets its own ApiVersion bound to this
            // controller type and method.
            var supportedApiVersions = GetSupportedApiVersions(type, method);
            var apiVersions = supportedApiVersions.Select(av => new ApiVersion(av, type, method));
            _apiVersions.AddRange(apiVersions);
        }

        private static List<string> GetSupportedApiVersions(Type type, MethodInfo method)
        {
            // Controller versions come from ApiVersionAttribute strings. If there are none, the
            // default Swagger version is assumed.
            var supportedVersions = type.GetCustomAttributes<ApiVersionAttribute>()
                .SelectMany(a => a.Versions.Select(v => v.ToString())).ToList();
            if (supportedVersions.Count == 0)
            {
                supportedVersions.Add(SwaggerApiVersion.GetDefault().Version);
            }

            // MapToApiVersion and IgnoreApiExceptVersionTo each narrow the list by intersection,
            // and only when present. Controller versions 1.0 and 2.0 with a mapping to 2.0 leave
            // just 2.0, and an empty intersection leaves the endpoint versionless.
            var safeMap = method.GetCustomAttributes<MapToApiVersionAttribute>()
                .SelectMany(a => a.Versions.Select(v => v.ToString())).ToList();
            if (safeMap.Count > 0)
            {
                supportedVersions = [.. supportedVersions.Intersect(safeMap)];
            }

            var safeIgnore = method.GetCustomAttributes<IgnoreApiExceptVersionToAttribute>().Select(a => a.Version.Version).ToList();
            if (safeIgnore.Count > 0)
            {
                supportedVersions = [.. supportedVersions.Intersect(safeIgnore)];
            }
            return [.. supportedVersions.Distinct()];
        }

        public void AddApiVersion(ApiVersion apiVersion)
        {
            // Duplicates are judged by version string alone, so a second ApiVersion for the same
            // version is ignored even if it points at another method.
            if (_apiVersions.Contains(apiVersion) == false)
            {
                _apiVersions.Add(apiVersion);
            }
        }

        public void RemoveApiVersion(string version)
        {
            _apiVersions.RemoveAll(v => v.Version == version);
        }

        public void Sort()
        {
            // Versions sort as strings, so 10.0 comes before 2.0.
            _apiVersions = [.. _apiVersions.OrderBy(av => av.Version)];
        }

        public static bool IsEndpoint(MethodInfo method)
        {
            // Only attributes declared directly on the method count, so an override that relies on
            // inherited verb attributes is not an endpoint.
            return method.GetCustomAttributes<HttpMethodAttribute>(inherit: false).Any()
                || method.GetCustomAttributes<RouteAttribute>(inherit: false).Any();
        }

        protected override IEnumerable<object> GetEqualityComponents()
        {
            yield return Route;
            yield return HttpMethod;
        }

        /// <summary>
        /// Equality is by version string only. The type and method are kept so that status and
        /// flags can be read from their attributes.
        /// </summary>
        public sealed class ApiVersion : ValueObject
        {
            private readonly Type _type;
            private readonly MethodInfo _method;
            public string Version { get; }
            private string? _controllerEndpointActiveType;
            public string ControllerEndpointActiveType
            {
                get
                {
                    // The checks run in order and later ones overwrite earlier ones. An ignore-API
                    // marker on the controller or method therefore outranks an obsolete marker,
                    // which outranks the default active label.
                    if (_controllerEndpointActiveType == null)
                    {
                        _controllerEndpointActiveType = "Активная";
                        if (_type.GetCustomAttributes<ObsoleteAttribute>(false).Any())
                        {
                            _controllerEndpointActiveType = "Устаревшая";
                        }

                        if (_method.GetCustomAttributes<ObsoleteAttribute>(false).Any())
                        {
                            _controllerEndpointActiveType = "Устаревшая";
                        }

                        var ignoreApiAttribuite = _type.GetCustomAttribute<Microsoft.AspNetCore.Mvc.ApiExplorerSettingsAttribute>();
                        if (ignoreApiAttribuite?.IgnoreApi == true)
                        {
                            _controllerEndpointActiveType = "Игнорируется в Web Api";
                        }
                        var ignoreApiAttribuiteMethod = _method.GetCustomAttribute<Microsoft.AspNetCore.Mvc.ApiExplorerSettingsAttribute>();
                        if (ignoreApiAttribuiteMethod?.IgnoreApi == true)
                        {
                            _controllerEndpointActiveType = "Игнорируется в Web Api";
                        }
                    }
                    return _controllerEndpointActiveType;
                }
            }

            private bool? _isTestCoverage;
            public bool IsTestCoverage
            {
                get
                {
                    // True only when the method's TestCoverageAttribute lists this particular
                    // version, and false when the attribute is missing.
                    _isTestCoverage ??= _method.GetCustomAttribute<TestCoverageAttribute>()?.ApiVersions.Any(av => av.Version == Version) == true;
                    return _isTestCoverage.Value;
                }
            }
            private bool? _documentationIsVerified;
            public bool DocumentationIsVerified
            {
                get
                {
                    // Unlike test coverage, this flag does not depend on the version, so all
                    // versions of one endpoint share it.
                    _documentationIsVerified ??= _method.GetCustomAttribute<DocumentationIsVerifiedAttribute>() != null;
                    return _documentationIsVerified.Value;
                }
            }

            public ApiVersion(string version, Type type, MethodInfo method)
            {
                // The same controller and endpoint checks as in Endpoint apply here, so an
                // ApiVersion cannot wrap an arbitrary type or method.
                ArgumentNullException.ThrowIfNull(version, nameof(version));
                if (IsController(type) == false)
                {
                    throw new InvalidOperationException(type.FullName + " не является типом контроллера");
                }
                if (IsEndpoint(method) == false)
                {
                    throw new InvalidOperationException(method.Name + " не является конечной точкой контроллера");
                }
                Version = version;
                _type = type;
                _method = method;
            }

            protected override IEnumerable<object> GetEqualityComponents()
            {
                yield return Version;
            }
        }
    }
}
