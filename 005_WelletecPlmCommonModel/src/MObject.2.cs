/*
 * Models a node of a Model graph: a case-insensitive property bag, its outgoing links, and the
 * links that point at it. Constructing an object registers it with its model at once. AddLink and
 * DelLink keep the parent's Links and the child's ReverseLinks in step. Type, Product, Version and
 * Skip are thin wrappers over the string indexer.
 */
using System;
using System.Collections;
using System.Collections.Generic;

namespace Welletec.Plm.CommonModel;

[System.Diagnostics.DebuggerDisplay("{Type}-{Product}-{Version}")]
public class MObject : IEnumerable
{
    private readonly Model _model;

    private List<Link> _reverseLinks = new();

    private List<Link> _links = new();

    public MObject(Model model)
    {
        _model = model;
        _model.AddObject(this);
        // This works because AddObject appends, so the first object created in a model gets 0 and
        // the third gets 2.
        Index = model.Objects.Count - 1;
    }

    public PropertyCollection Properties { get; } = new();

    public IReadOnlyList<Link> ReverseLinks => _reverseLinks;

    public IReadOnlyList<Link> Links => _links;

    public int Index { get; }

    public bool Skip
    {
        get => CommonModelNames.TRUE.EqualsIgnoreCase(this[CommonModelNames.SKIP]);
        set => this[CommonModelNames.SKIP] = value ? CommonModelNames.TRUE : CommonModelNames.FALSE;
    }

    public object AttachedData { get; set; }

    public Link AddLink(MObject child)
    {
        if (child == null)
        {
            throw new ArgumentNullException(nameof(child));
        }

        if (child._model != _model)
        {
            throw new ArgumentException("Объекты принадлежат разным моделям", nameof(child));
        }

        var link = new Link(this, child);
        _links.Add(link);
        child._reverseLinks.Add(link);
        return link;
    }

    /// <summary>
    /// Removes the link from both ends; a link that is not present is left alone by List.Remove.
    /// </summary>
    public void DelLink(Link link)
    {
        _links.Remove(link);
        link.Child._reverseLinks.Remove(link);
    }

    /// <summary>
    /// IEnumerable together with the Add overloads allows collection-initializer syntax, e.g. new
    /// MObject(model) { { "TYPE", "Part" } }; actual enumeration throws.
    /// </summary>
    IEnumerator IEnumerable.GetEnumerator()
    {
        throw new NotSupportedException();
    }

    public void Add(string attributeName, string attributeValue) =>
        Properties.Add(attributeName, attributeValue);

    public void Add(Property property) => Properties.Add(property);

    public void AddRange(IEnumerable<Property> properties) => Properties.AddRange(properties);

    public string this[string attributeName]
    {
        get => Properties[attributeName]?.Value;
        // Setting a value replaces any property with that name, so the old property's ReadOnly,
        // Mandatory and blob data are dropped.
        set => Properties.Add(attributeName, value);
    }

    public string Type
    {
        get => this[CommonModelNames.TYPE];
        set => this[CommonModelNames.TYPE] = value;
    }

    public string Product
    {
        get => this[CommonModelNames.PRODUCT];
        set => this[CommonModelNames.PRODUCT] = value;
    }

    public string Version
    {
        get => this[CommonModelNames.VERSION];
        set => this[CommonModelNames.VERSION] = value;
    }
}
