/*
 * Keeps the current user's favorites tree as an XDocument stored in the "Favorites" user property
 * as UTF-8 bytes. The constructor loads it once, or starts a fresh root when the property is empty
 * or unparseable. Add and remove edit only the in-memory document, finding group nodes by XPath
 * built from a path of Group names, and set _isModified. SaveChanges writes the property back only
 * when something changed, and Dispose calls it so pending edits are stored. Routes are Object
 * elements whose TypeID is -1.
 */
using System.Text;
using System.Xml.Linq;
using System.Xml.XPath;
using Welletec.Plm.AppServer.Contracts;
using CSharpFunctionalExtensions;

namespace Welletec.Plm.AppServer.WebApi.Controllers.Routes.Favorites;

public sealed class FavoritesXmlService : IDisposable
{
    private const string FavoritesPropertyName = "Favorites";
    private const string RootElementName = "Favorites";
    private const string GroupElementName = "Group";
    private const string ObjectElementName = "Object";
    private const string NameAttribute = "Name";
    private const string ObjectIdAttribute = "ObjectID";
    private const string TypeIdAttribute = "TypeID";
    /// <summary>
    /// Only Object elements with this TypeID count as routes for listing, lookup and removal.
    /// </summary>
    private const string DefaultTypeId = "-1";

    private readonly IUserPropertyContract _userPropertySystem;
    private XDocument _xDoc;
    /// <summary>
    /// Set whenever the in-memory document differs from the stored property, including a freshly
    /// created root, so SaveChanges knows whether to write.
    /// </summary>
    private bool _isModified = false;

    public FavoritesXmlService(IUserPropertyContract userPropertySystem)
    {
        _userPropertySystem = userPropertySystem ?? throw new ArgumentNullException(nameof(userPropertySystem));
        this.InitializeDocument();
    }

    public IReadOnlyList<int> GetFavoritesRoutesIds()
    {
        // Scans the whole tree rather than one group, so a route saved in several groups appears
        // once; a missing or non-int ObjectID is skipped, and order follows first appearance.
        var favoritesRoutesIds = _xDoc
            .Descendants(ObjectElementName)
            .Where(o => o.Attribute(TypeIdAttribute)?.Value == DefaultTypeId)
            .Select(o => o.Attribute(ObjectIdAttribute)?.Value)
            .Where(id => id is not null && int.TryParse(id, out _))
            .Select(int.Parse)
            .Distinct()
            .ToList();

        return favoritesRoutesIds;
    }

    public Result AddRouteToFavorites(int routeId, string[] pathArray)
    {
        if (routeId <= 0)
        {
            // A non-positive id throws instead of returning a failed Result, so the facade does
            // not map it to a status code.
            throw new InvalidOperationException("Идентификатор должен быть положительным числом");
        }

        return this.FindNode(pathArray)
            .Tap(node =>
            {
                // Adding a route already under that group is a successful no-op and leaves the
                // modified flag unchanged.
                if (!this.ContainsRoute(node, routeId))
                {
                    var routeElement = CreateRouteElement(routeId);
                    node.Add(routeElement);
                    _isModified = true;
                }
            });
    }

    public Result RemoveRouteFromFavorites(int routeId, string[] pathArray)
    {
        if (routeId <= 0)
        {
            throw new InvalidOperationException("Идентификатор должен быть положительным числом");
        }

        // Fails if the group path does not exist or the route is not a direct child of that group,
        // and a copy in another group is left alone.
        return this.FindNode(pathArray)
            .Bind(node => this.FindRouteElement(node, routeId, pathArray))
            .Tap(routeElement =>
            {
                routeElement.Remove();
                _isModified = true;
            });
    }

    public Result SaveChanges()
    {
        if (!_isModified)
        {
            return Result.Success();
        }

        try
        {
            string xmlContent = _xDoc.ToString(SaveOptions.DisableFormatting);
            byte[] contentBytes = Encoding.UTF8.GetBytes(xmlContent);

            _userPropertySystem.SetUserProperty(FavoritesPropertyName, contentBytes);
            // The flag is cleared only after the property write succeeds; after an exception it
            // stays set, so a later call writes again.
            _isModified = false;

            return Result.Success();
        }
        catch (Exception ex)
        {
            return Result.Failure($"Ошибка при сохранении: {ex.Message}");
        }
    }

    private void InitializeDocument()
    {
        var property = _userPropertySystem.GetUserProperty(FavoritesPropertyName);
        var fileContent = property is null || property.Length == 0
            ? null
            : Encoding.UTF8.GetString(property);

        // A missing or empty property starts a fresh root and marks it modified so the first save
        // stores it.
        if (string.IsNullOrEmpty(fileContent))
        {
            var rootElement = new XElement(RootElementName, new XAttribute(NameAttribute, "Избранное"));
            _xDoc = new XDocument(rootElement);

            _isModified = true;
            return;
        }

        try
        {
            _xDoc = XDocument.Parse(fileContent);
        }
        catch
        {
            // Unparseable stored content is replaced by an empty root marked modified, so the next
            // save overwrites what was stored.
            var rootElement = new XElement(RootElementName, new XAttribute(NameAttribute, "Избранное"));
            _xDoc = new XDocument(rootElement);

            _isModified = true;
        }
    }

    private Result<XElement> FindNode(string[] pathArray)
    {
        var path = BuildPath(pathArray);
        // The path is evaluated from the document node, so it matches only when the root element
        // is Favorites, and with duplicate group names the first match wins.
        var node = _xDoc.XPathSelectElement(path);

        if (node == null)
        {
            return Result.Failure<XElement>(BuildPathErrorMessage(pathArray));
        }

        return Result.Success(node);
    }

    private Result<XElement> FindRouteElement(XElement parent, int routeId, string[]? pathArray = null)
    {
        // The leading "./" limits the search to direct children of parent.
        var routePath = $"./{ObjectElementName}[@{ObjectIdAttribute}='{routeId}' and @{TypeIdAttribute}='{DefaultTypeId}']";
        var routeElement = parent.XPathSelectElement(routePath);

        if (routeElement != null)
        {
            return Result.Success(routeElement);
        }

        var errorMessage = pathArray != null
            ? BuildRouteNotFoundErrorMessage(routeId, pathArray)
            : $"Бизнес-процесс с идентификатором \"{routeId}\" не найден";

        return Result.Failure<XElement>(errorMessage);
    }

    private bool ContainsRoute(XElement parent, int routeId)
    {
        return this.FindRouteElement(parent, routeId).IsSuccess;
    }

    private static XElement CreateRouteElement(int routeId)
    {
        return new XElement(ObjectElementName, new XAttribute(ObjectIdAttribute, routeId), new XAttribute(TypeIdAttribute, DefaultTypeId));
    }

    private static string BuildPath(string[] pathArray)
    {
        // A null or empty pathArray yields just "Favorites", the root itself, while ["Work","Q1"]
        // yields Favorites/Group[@Name='Work']/Group[@Name='Q1'].
        var sb = new StringBuilder(RootElementName);

        if (!IsNullOrEmpty(pathArray))
        {
            foreach (var name in pathArray)
            {
                sb.Append($"/{GroupElementName}[@{NameAttribute}={ToXPathLiteral(name)}]");
            }
        }

        return sb.ToString();
    }

    private static string ToXPathLiteral(string? value)
    {
        // XPath 1.0 literals have no escape character, so the quote absent from the value is used;
        // if both occur, the value is split around each apostrophe and joined with concat, so
        // a'b"c becomes concat('a',"'",'b"c').
        value ??= string.Empty;

        if (!value.Contains('\''))
        {
            return $"'{value}'";
        }

        if (!value.Contains('"'))
        {
            return $"\"{value}\"";
        }

        return "concat('" + value.Replace("'", "',\"'\",'") + "')";
    }

    private static string BuildPathErrorMessage(string[] pathArray)
    {
        var folderPath = IsNullOrEmpty(pathArray) ? "корневая" : string.Join('/', pathArray);
        return $"Передан несуществующий путь: \"{folderPath}\"";
    }

    private static string BuildRouteNotFoundErrorMessage(int routeId, string[] pathArray)
    {
        var folderPath = IsNullOrEmpty(pathArray) ? "корневая" : string.Join('/', pathArray);
        return $"Бизнес-процесс с идентификатором \"{routeId}\" не найден в \"{folderPath}\" группе";
    }

    private static bool IsNullOrEmpty<T>(T[] array)
    {
        return array == null || array.Length == 0;
    }

    public void Dispose()
    {
        // Disposal writes pending edits, but the returned Result is not inspected, so a failed
        // save here is not reported.
        SaveChanges();
    }
}
