/*
 * Keeps the user's favorites as an XML tree of nested, named Group elements holding Object
 * elements. The tree is loaded once from the Favorites user property during construction and
 * written back to it as UTF-8 by SaveChanges. Add and remove find a group by a path of names, edit
 * the in-memory document and set _isModified; nothing is persisted until SaveChanges runs, which
 * Dispose also calls. Route entries are the Object elements whose TypeID equals DefaultTypeId.
 */
using Welletec.Plm.AppServer.Contracts;
using CSharpFunctionalExtensions;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Xml.Linq;
using System.Xml.XPath;

namespace Welletec.Plm.AppServer.WebApi.Controllers.NewVersions.Routes.Favorites;

public sealed class FavoritesXmlService : IDisposable
{
    private const string FavoritesPropertyName = "Favorites";

    private const string RootElementName = "Favorites";
    private const string GroupElementName = "Group";
    private const string ObjectElementName = "Object";

    private const string NameAttribute = "Name";
    private const string ObjectIdAttribute = "ObjectID";
    private const string TypeIdAttribute = "TypeID";

    private const string DefaultTypeId = "-1";

    private readonly IUserPropertyContract _userPropertySystem;

    /// <summary>
    /// InitializeDocument assigns this in the constructor on every branch, and every later call
    /// reads and edits this same document.
    /// </summary>
    private XDocument _xDoc = null!;
    /// <summary>
    /// Set whenever the document differs from what is stored, including a freshly created root, and
    /// cleared only after a successful save.
    /// </summary>
    private bool _isModified;

    public FavoritesXmlService(IUserPropertyContract userPropertySystem)
    {
        _userPropertySystem = userPropertySystem ?? throw new ArgumentNullException(nameof(userPropertySystem));
        InitializeDocument();
    }

    public IReadOnlyList<int> GetFavoritesRoutesIds()
    {
        // Searches every nesting level, keeps only route entries with a numeric ObjectID and drops
        // repeats, so a route filed under two groups appears once.
        return _xDoc
            .Descendants(ObjectElementName)
            .Where(o => o.Attribute(TypeIdAttribute)?.Value == DefaultTypeId)
            .Select(o => o.Attribute(ObjectIdAttribute)?.Value)
            .Where((id) => id != null && int.TryParse(id, out var _))
            .Select(int.Parse)
            .Distinct()
            .ToList();
    }

    public Result AddRouteToFavorites(int routeId, string[] pathArray)
    {
        // Ids of zero or less throw instead of returning a failed Result, so callers that map
        // failures to status codes never see them as failures.
        if (routeId <= 0)
        {
            throw new InvalidOperationException("Идентификатор должен быть положительным числом");
        }

        return FindNode(pathArray)
            .Tap((node) =>
            {
                // Only the group's direct children are checked, so the same route may still sit in
                // other groups; a repeated add to one group changes nothing and still succeeds.
                if (!ContainsRoute(node, routeId))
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

        return FindNode(pathArray)
            .Bind((node) => FindRouteElement(node, routeId, pathArray))
            .Tap((routeElement) =>
            {
                routeElement.Remove();

                _isModified = true;
            });
    }

    public Result SaveChanges()
    {
        // With nothing pending, the user property is not written at all.
        if (!_isModified)
        {
            return Result.Success();
        }

        try
        {
            var xml = _xDoc.ToString(SaveOptions.DisableFormatting);
            var bytes = Encoding.UTF8.GetBytes(xml);

            _userPropertySystem.SetUserProperty(FavoritesPropertyName, bytes);

            // Cleared only on success, so after a failure the changes stay pending and a later
            // call tries the write again.
            _isModified = false;

            return Result.Success();
        }
        catch (Exception ex)
        {
            return Result.Failure("Ошибка при сохранении: " + ex.Message);
        }
    }

    private void InitializeDocument()
    {
        var bytes = _userPropertySystem.GetUserProperty(FavoritesPropertyName);
        // A null or zero-length property and XML that fails to parse both fall back to a new empty
        // root, marked modified so the next save stores it.
        var xml = (bytes == null || bytes.Length == 0) ? null : Encoding.UTF8.GetString(bytes);

        if (String.IsNullOrEmpty(xml))
        {
            var root = new XElement(RootElementName, new XAttribute(NameAttribute, "Избранное"));

            _xDoc = new XDocument(root);
            _isModified = true;
        }
        else
        {
            try
            {
                _xDoc = XDocument.Parse(xml);
            }
            catch
            {
                var root = new XElement(RootElementName, new XAttribute(NameAttribute, "Избранное"));

                _xDoc = new XDocument(root);
                _isModified = true;
            }
        }
    }

    private Result<XElement> FindNode(string[] pathArray)
    {
        var path = BuildPath(pathArray);

        // Example: the path ["A", "B"] builds Favorites/Group[@Name='A']/Group[@Name='B']; a null
        // or empty path selects the root itself; when several groups match, the first is used.
        var node = _xDoc.XPathSelectElement(path);
        if (node == null)
        {
            return Result.Failure<XElement>(BuildPathErrorMessage(pathArray));
        }

        return Result.Success(node);
    }

    private Result<XElement> FindRouteElement(XElement parent, int routeId, string[] pathArray = null)
    {
        // The route id is an int, so it is placed in the expression directly; the leading ./
        // limits the search to direct children.
        var route = parent.XPathSelectElement($"./{ObjectElementName}[@{ObjectIdAttribute}='{routeId}' and @{TypeIdAttribute}='{DefaultTypeId}']");
        if (route != null)
        {
            return Result.Success(route);
        }

        return Result.Failure<XElement>(pathArray != null
            ? BuildRouteNotFoundErrorMessage(routeId, pathArray)
            : $"Бизнес-процесс с идентификатором \"{routeId}\" не найден");
    }

    private bool ContainsRoute(XElement parent, int routeId)
    {
        return FindRouteElement(parent, routeId).IsSuccess;
    }

    private static XElement CreateRouteElement(int routeId)
    {
        return new XElement(ObjectElementName,
            new XAttribute(ObjectIdAttribute, routeId),
            new XAttribute(TypeIdAttribute, DefaultTypeId));
    }

    private static string BuildPath(string[] pathArray)
    {
        var sb = new StringBuilder(RootElementName);
        if (pathArray != null && pathArray.Length > 0)
        {
            foreach (var part in pathArray)
            {
                sb.Append($"/{GroupElementName}[@{NameAttribute}={ToXPathLiteral(part)}]");
            }
        }

        return sb.ToString();
    }

    private static string ToXPathLiteral(string value)
    {
        // Picks a quoting XPath can read: a'b is wrapped in double quotes, and a'b"c, which holds
        // both kinds, becomes concat('a',"'",'b"c').
        value ??= String.Empty;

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
        string path;

        if (IsNullOrEmpty(pathArray))
        {
            path = "корневая";
        }
        else
        {
            path = String.Join('/', pathArray);
        }

        return $"Передан несуществующий путь: \"{path}\"";
    }

    private static string BuildRouteNotFoundErrorMessage(int routeId, string[] pathArray)
    {
        string path;

        if (IsNullOrEmpty(pathArray))
        {
            path = "корневая";
        }
        else
        {
            path = String.Join('/', pathArray);
        }       

        return $"Бизнес-процесс с идентификатором \"{routeId}\" не найден в \"{path}\" группе";
    }

    private static bool IsNullOrEmpty<T>(T[] array) => array == null || array.Length == 0;

    /// <summary>
    /// The Result of this save is discarded.
    /// </summary>
    public void Dispose()
    {
        // Автоматически сохраняем при уничтожении
        SaveChanges();
    }
}
