/*
 * Models a Web API controller type and its endpoints for reporting, built by reflection over
 * routing, versioning and custom marker attributes. A WebApiController is created from a
 * controller type, and endpoints are then added one at a time. Endpoints with the same route and
 * HTTP verb are merged into one entry with a combined version list, and Sort orders versions and
 * endpoints for output. Each Endpoint derives its route, verbs and supported versions from its
 * method's attributes, and each ApiVersion derives a per-version status, test coverage flag and
 * documentation flag. Derived values are computed on first read and cached; equality of all three
 * types comes from their equality components.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using Asp.Versioning;
using Welletec.Plm.AppServer.WebApi.Attributes;
using Welletec.Plm.AppServer.WebApi.Logic;
using Welletec.Plm.AppServer.WebApi.Controllers;
using CSharpFunctionalExtensions;
using Welletec.Plm.AppServer.Controllers.SourceCodeAnalyzators;
using Microsoft.AspNetCore.Http;
using Microsoft.AspNetCore.Mvc;
using Microsoft.AspNetCore.Mvc.Routing;
using System.Text.Json.Serialization;

namespace Welletec.Plm.AppServer.Controllers.SourceCodeAnalyzators.Models;

public sealed class WebApiController : ValueObject
{
	private readonly Type _type;

	private string _name;
	/// <summary>
	/// Computed once: the type name with "Controller" removed, replaced by the first non-blank Tags
	/// tag, then given the last route segment in parentheses when that segment differs and the
	/// template has no [controller] token or '*'. For example, a FooController with no tags and
	/// route api/bar becomes "Foo (bar)", while MetaDataControllerV2 (tag MetaData, route ending in
	/// /MetaData) stays "MetaData".
	/// </summary>
	public string Name { 
		get
		{
			if(_name == null)
			{
				var name = _type.Name.Replace("Controller", "");

				var tagsAttr = _type.GetCustomAttribute<TagsAttribute>();
				if(tagsAttr != null)
				{
					var tag = tagsAttr.Tags.FirstOrDefault();
					if (!string.IsNullOrWhiteSpace(tag))
					{
						name = tag;
					}
				}

				var routeAttr = _type.GetCustomAttributes<RouteAttribute>().FirstOrDefault();
				if (routeAttr != null)
				{
					if(!routeAttr.Template.Contains("[controller]") && !routeAttr.Template.Contains('*'))
					{
						// LastIndexOf returns -1 when there is no slash, so the whole template
						// becomes the route name.
						var idx = routeAttr.Template.LastIndexOf('/');
						var routeName = routeAttr.Template.Substring(idx + 1);
						if(name != routeName)
						{
							name = $"{name} ({routeName})";
						}
					}
				}

				_name = name;
			}

			return _name;
		}
	}

	private List<Endpoint> _endpoints = new();
	public IReadOnlyList<Endpoint> Endpoints => _endpoints;

	public WebApiController(Type type)
	{
		if(!IsController(type))
		{
			throw new InvalidOperationException($"{type.FullName} не является типом контроллера");
		}
		_type = type;
	}

	public override string ToString()
	{
		return Name;
	}

	/// <summary>
	/// An endpoint with no supported version is dropped. An endpoint equal to an existing one (same
	/// route and verb, even from another method) is not added; instead its versions are merged into
	/// the existing entry, so the list keeps one entry per route and verb.
	/// </summary>
	public void AddEndpoint(Endpoint endpoint)
	{
		if(endpoint.ApiVersions.Count == 0)
		{
			return;
		}

		var e = _endpoints
			.FirstOrDefault(e => e.Equals(endpoint));
		
		if(e == null)
		{
			_endpoints.Add(endpoint);
			return;
		}

		MergeEndpoints(e, endpoint);
	}

	/// <summary>
	/// A version that the new method explicitly maps with MapToApiVersion replaces the existing
	/// entry, so that version's type and method, and with them its status flags, come from the new
	/// endpoint. Any other version is added only if it is not already present.
	/// </summary>
	private void MergeEndpoints(Endpoint existing, Endpoint newEndpoint)
	{
		foreach (var newVersion in newEndpoint.ApiVersions)
		{
			bool hasMapToApiVersion = newEndpoint.Method
				.GetCustomAttributes<MapToApiVersionAttribute>()
				.Any(a => a.Versions.Any(v => v.ToString() == newVersion.Version));

			if (hasMapToApiVersion)
			{
				// The removal comes first because ApiVersion equality compares only the version
				// string, so AddApiVersion would otherwise skip the replacement.
				existing.RemoveApiVersion(newVersion.Version);
				existing.AddApiVersion(newVersion);
				continue;
			}

			bool exists = existing.ApiVersions
				.Any(v => v.Version == newVersion.Version);

			if (!exists)
			{
				existing.AddApiVersion(newVersion);
			}
		}
	}

	/// <summary>
	/// Versions inside each endpoint, and then the endpoints by route, are ordered as strings with
	/// the default comparer.
	/// </summary>
	public void Sort()
	{
		foreach(var e in _endpoints)
		{
			e.Sort();
		}

		_endpoints = _endpoints
			.OrderBy(e => e.Route)
			.ToList();
	}

	/// <summary>
	/// The attribute is looked up with inheritance, so controllers that get it from a base class
	/// count, while the ApiController base type itself is excluded; a null type throws
	/// ArgumentNullException.
	/// </summary>
	public static bool IsController(Type type)
	{
		ArgumentNullException.ThrowIfNull(type);

		return type.GetCustomAttribute<ApiControllerAttribute>(true) != null &&
			type != typeof(ApiController);
	}

	/// <summary>
	/// Controllers are equal when their computed names match, whatever their underlying types.
	/// </summary>
	protected override IEnumerable<object> GetEqualityComponents()
	{
		yield return Name;
	}

	public sealed class Endpoint : ValueObject
	{
		private readonly MethodInfo _method;
		[JsonIgnore]
		public MethodInfo Method => _method;

		private string _route;
		/// <summary>
		/// Only the method's own attributes are read, not inherited ones and not the controller's
		/// route prefix. A Route attribute wins over an HTTP verb template, only the first
		/// attribute of each kind is used, and a verb attribute with no template gives an empty
		/// route.
		/// </summary>
		public string Route {
			get
			{
				if (_route == null)
				{
					var routes = _method.GetCustomAttributes<RouteAttribute>(false);
					var httpMethodRoutes = _method.GetCustomAttributes<HttpMethodAttribute>(false);

					var template = string.Empty;
					if (routes.Any())
					{
						template = routes.First().Template;
					}
					else if (httpMethodRoutes.Any())
					{
						template = httpMethodRoutes.First().Template ?? string.Empty;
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

			if (!template.Contains("[action]"))
			{
				return template;
			}
			
			var actionName = GetActionName(_method.Name);
			return template.Replace("[action]", actionName);
		}

		/// <summary>
		/// Strips an Async suffix only when something comes before it, then lowers the first
		/// character: "LoadItemsAsync" becomes "loadItems", while "Async" alone becomes "async".
		/// </summary>
		private static string GetActionName(string methodName)
		{
			if (string.IsNullOrEmpty(methodName))
			{
				return string.Empty;
			}

			if (methodName.EndsWith("Async") && methodName.Length > 5)
			{
				methodName = methodName.Substring(0, methodName.Length - 5);
			}

			if (methodName.Length == 1)
			{
				return methodName.ToLower();
			}
			
			return char.ToLowerInvariant(methodName[0]) + methodName.Substring(1);
		}

		private string _httpMethod;
		/// <summary>
		/// Lists the distinct verbs from all of the method's HTTP attributes, joined by the
		/// platform newline; a method marked only with Route has no verbs and defaults to GET.
		/// </summary>
		public string HttpMethod
		{
			get
			{
				if (_httpMethod == null) 
				{
					var httpMethods = _method.GetCustomAttributes<HttpMethodAttribute>(false);

					var items = httpMethods
						.SelectMany(hm => hm.HttpMethods)
						.Distinct();

					_httpMethod = string.Join(Environment.NewLine, items);

					if(string.IsNullOrWhiteSpace(_httpMethod))
					{
						_httpMethod = "GET";
					}
				}
				return _httpMethod;
			}
		}

		private List<ApiVersion> _apiVersions = new();
		public IReadOnlyList<ApiVersion> ApiVersions => _apiVersions;

		/// <summary>
		/// Both the type and the method are validated, and one ApiVersion is created for each
		/// supported version string, bound to this type and method.
		/// </summary>
		public Endpoint(Type type, MethodInfo method)
		{
			if (!WebApiController.IsController(type))
			{
				throw new InvalidOperationException($"{type.FullName} не является типом контроллера");
			}

			if(!IsEndpoint(method))
			{
				throw new InvalidOperationException($"{method.Name} не является конечной точкой контроллера");
			}

			_method = method;
			var apiVersions = GetSupportedApiVersions(type, method)
				.Select(av => new ApiVersion(av, type, method));
			_apiVersions.AddRange(apiVersions);
		}

		/// <summary>
		/// Starts from the controller's ApiVersion attributes, or from the default Swagger version
		/// when there are none. It then narrows the set to the method's MapToApiVersion versions,
		/// if any, and to its IgnoreApiExceptVersionTo versions, if any. For example,
		/// MetaDataControllerV2 declares 2.0 to 5.0 and GetActualCacheVersion maps 4.0 and 5.0,
		/// which leaves 4.0 and 5.0. A mapped version the controller does not declare is dropped,
		/// and the result can be empty.
		/// </summary>
		private static List<string> GetSupportedApiVersions(Type type, MethodInfo method)
		{
			var result = type
				.GetCustomAttributes<ApiVersionAttribute>()
				.SelectMany(a => a.Versions.Select(v => v.ToString()))
				.ToList();

			// Если нет атрибутов версии - считаем что версия поддерживается по умолчанию
			if (result.Count == 0)
			{
				result.Add(SwaggerApiVersion.GetDefault().Version);
			}

			var mappedVersions = method
				.GetCustomAttributes<MapToApiVersionAttribute>()
				.SelectMany(a => a.Versions.Select(v => v.ToString()))
				.ToList();

			if (mappedVersions.Count > 0)
			{
				result = result.Intersect(mappedVersions).ToList();
			}

			var ignoredVersions = method
				.GetCustomAttributes<IgnoreApiExceptVersionToAttribute>()
				.Select(a => a.Version.Version)
				.ToList();

			if(ignoredVersions.Count > 0)
			{
				result = result
					.Intersect(ignoredVersions)
					.ToList();
			}

			return result.Distinct().ToList();
		}

		public sealed class ApiVersion : ValueObject
		{
			private readonly Type _type;
			private readonly MethodInfo _method;

			public string Version { get; }

			private string _controllerEndpointActiveType = null;
			/// <summary>
			/// Checks run in a fixed order and later matches overwrite earlier ones, so IgnoreApi
			/// on the type or method wins over Obsolete, and Obsolete wins over the active default.
			/// Obsolete is read without inheritance, ApiExplorerSettings with it.
			/// </summary>
			public string ControllerEndpointActiveType
			{
				get
				{
					if(_controllerEndpointActiveType == null)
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

						var apiVersionAttr = _type.GetCustomAttribute<ApiExplorerSettingsAttribute>(true);
						if (apiVersionAttr != null && apiVersionAttr.IgnoreApi)
						{
							_controllerEndpointActiveType = "Игнорируется в Web Api";
						}

						apiVersionAttr = _method.GetCustomAttribute<ApiExplorerSettingsAttribute>(true);
						if (apiVersionAttr != null && apiVersionAttr.IgnoreApi)
						{
							_controllerEndpointActiveType = "Игнорируется в Web Api";
						}
					}

					return _controllerEndpointActiveType;
				}
			}

			private bool? _isTestCoverage = null;
			/// <summary>
			/// True only when the method's TestCoverage attribute lists this exact version string;
			/// DocumentationIsVerified, by contrast, depends only on the attribute being present
			/// and is the same for every version.
			/// </summary>
			public bool IsTestCoverage
			{
				get
				{
					if(!_isTestCoverage.HasValue)
					{
						var attr = _method.GetCustomAttribute<TestCoverageAttribute>();
						_isTestCoverage = attr != null && attr.ApiVersions.Any(av => av.Version == Version);
					}
					return _isTestCoverage.Value;
				}
			}


			private bool? _documentationIsVerified = null;
			public bool DocumentationIsVerified
			{
				get
				{
					if (!_documentationIsVerified.HasValue)
					{
						var attr = _method.GetCustomAttribute<DocumentationIsVerifiedAttribute>();
						_documentationIsVerified = attr != null;
					}
					return _documentationIsVerified.Value;
				}
			}

			public ApiVersion(string version, Type type, MethodInfo method)
			{
				ArgumentNullException.ThrowIfNull(version);
				
				if (!WebApiController.IsController(type))
				{
					throw new InvalidOperationException($"{type.FullName} не является типом контроллера");
				}

				if (!IsEndpoint(method))
				{
					throw new InvalidOperationException($"{method.Name} не является конечной точкой контроллера");
				}

				Version = version;
				_type = type;
				_method = method;
			}

			/// <summary>
			/// Entries from different methods or types that share a version string are equal, which
			/// is what Contains in AddApiVersion relies on.
			/// </summary>
			protected override IEnumerable<object> GetEqualityComponents()
			{
				yield return Version;
			}

			public override string ToString()
			{
				return $"{Version} ({ControllerEndpointActiveType})";
			}
		}

		public void AddApiVersion(ApiVersion apiVersion)
		{
			if(!_apiVersions.Contains(apiVersion))
			{
				_apiVersions.Add(apiVersion);
			}
		}

		/// <summary>
		/// Removes every entry with that version string; if none matches, nothing changes.
		/// </summary>
		public void RemoveApiVersion(string version)
		{
			_apiVersions.RemoveAll(v => v.Version == version);
		}

		public void Sort()
		{
			_apiVersions = _apiVersions
				.OrderBy(av => av.Version)
				.ToList();
		}

		/// <summary>
		/// A method counts only if it declares an HTTP verb or Route attribute itself, since
		/// attributes on overridden base methods are not read.
		/// </summary>
		public static bool IsEndpoint(MethodInfo method)
		{
			return method.GetCustomAttributes<HttpMethodAttribute>(false).Any() ||
				method.GetCustomAttributes<RouteAttribute>(false).Any();
		}

		/// <summary>
		/// Route and verb define an endpoint's identity for merging in AddEndpoint; the method and
		/// its versions are not compared.
		/// </summary>
		protected override IEnumerable<object> GetEqualityComponents()
		{
			yield return Route;
			yield return HttpMethod;
		}

		public override string ToString()
		{
			return $"[{HttpMethod}] {Route}";
		}
	}

}
