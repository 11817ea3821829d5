/*
 * Resolves a parsed BoExpression against a PolynomObject tree. The start object must have the
 * expression's class id, or, when searchInSubClass is set, one of its direct child objects may.
 * Each operation then steps into a child object or an attribute. A miss at any step yields null,
 * which later steps pass through, and only a final PolynomAttribute is returned.
 */
using System.Collections.Generic;
using System.Linq;
using Welletec.Plm.AppServer.Polynom;

namespace Welletec.Plm.AppServer.BoReference.Polynom;

internal class ExpressionVisitor
{
    private readonly bool _searchInSubClass;
    private readonly BoExpression _expression;

    public ExpressionVisitor(bool searchInSubClass, BoExpression expression)
    {
        _searchInSubClass = searchInSubClass;
        _expression = expression;
    }

    public string Visit(PolynomObject obj)
    {
        var attr = VisitAttribute(obj);
        return attr?.Value;
    }

    public PolynomAttribute VisitAttribute(PolynomObject obj)
    {
        // An expression with only a class id has no operations, so Last() throws
        // InvalidOperationException.
        var lastOp = _expression.Operations.Last();

        PolynomItem item = VisitObject(obj, _expression.ClassId);
        foreach (var op in _expression.Operations)
        {
            switch (op)
            {
                case NameAccessor n:
                    item = VisitNameAccessor(item, n, op == lastOp);
                    break;
                case NameValueAccessor nv:
                    item = VisitNameValueAccessor(item, nv);
                    break;
                default:
                    return item as PolynomAttribute;
            }
        }

        return item as PolynomAttribute;
    }

    private PolynomItem VisitObject(PolynomObject obj, string classId)
    {
        if (obj.ClassId == classId)
            return obj;

        if (_searchInSubClass)
            return FindObjectByClassId(obj, classId);

        return null;
    }

    private PolynomItem VisitNameAccessor(PolynomItem item, NameAccessor accessor, bool isLastItem)
    {
        switch (item)
        {
            case PolynomObject o:
                // A name that is not the last step first matches a direct child object by class id
                // and falls back to an attribute of that name; the last step looks only at
                // attributes.
                if (isLastItem == false)
                {
                    var obj = FindObjectByClassId(o, accessor.Name);
                    if (obj != null)
                        return obj;
                }

                return o.Attributes.List.FirstOrDefault(a => a.Name == accessor.Name);
            case PolynomAttribute attr:
                return attr.Attributes.List.FirstOrDefault(a => a.Name == accessor.Name);
            default:
                return null;
        }
    }

    private PolynomItem VisitNameValueAccessor(PolynomItem item, NameValueAccessor accessor)
    {
        var collection = (item as PolynomObject)?.Attributes ?? (item as PolynomAttribute)?.Attributes;
        // Matches the attribute whose name and value both equal the bracket's; for example,
        // Dims[Length] picks the Dims attribute whose Value is "Length". The comparison is exact
        // and case-sensitive.
        return GetEnumerable(collection).FirstOrDefault(x => x.Name == accessor.Name && x.Value == accessor.Value);
    }

    private static PolynomObject FindObjectByClassId(PolynomObject obj, string classId)
    {
        return GetEnumerable(obj.Objects).FirstOrDefault(o => o.ClassId == classId);
    }

    private static IEnumerable<PolynomAttribute> GetEnumerable(PolynomAttributeCollection collection)
    {
        // A null collection enumerates as empty.
        return Enumerable.Range(0, collection?.List.Count ?? 0).Select(i => collection.List[i]);
    }

    public static IEnumerable<PolynomObject> GetEnumerable(PolynomObjectCollection collection)
    {
        return Enumerable.Range(0, collection?.List.Count ?? 0).Select(i => collection.List[i]);
    }
}
