/*
 * Reads one object through PolynomApi and fills a BoObjectValue as a BoObjectSource configuration
 * directs. GetObject locates the object and picks the class source matching its class id. It then
 * evaluates path expressions, parsed by ExpressionParser and resolved by ExpressionVisitor, to get
 * product, state and attribute strings. Links come from one GetObjectLinks call, and each
 * LinkInstance child becomes a BoLinkInstance with quantity bounds and its own attributes. API
 * failures are logged and rethrown as BoObjectLookupException.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Welletec.Plm.AppServer.BoReference.Models;
using Welletec.Plm.AppServer.Polynom;
using Welletec.Plm.Common.Extensions;
using Welletec.Plm.Common.Log;

namespace Welletec.Plm.AppServer.BoReference.Polynom;

public class BoPolynomReferenceProvider : IBoReferenceProvider
{
    private readonly PolynomApi _polynomApi;

    public BoPolynomReferenceProvider(PolynomApi polynomApi)
    {
        _polynomApi = polynomApi;
    }

    /// <summary>
    /// Calls run in a fixed order: LocateObject first, then the argument-less GetObject only when
    /// both ids are non-empty. An empty id or a null object returns a result that holds just
    /// ClassId.
    /// </summary>
    public BoObjectValue GetObject(string location, BoObjectSource source)
    {
        (string classId, string idObject) objInfo;
        var boObject = new BoObjectValue();
        PolynomObject obj;

        // Any failure here is logged and rethrown as BoObjectLookupException that keeps only the
        // message.
        try
        {
            objInfo = _polynomApi.LocateObject(location);
        }
        catch (Exception e)
        {
            Logger.LogException(e);
            throw new BoObjectLookupException(e.Message);
        }

        boObject.ClassId = objInfo.classId;
        if (string.IsNullOrEmpty(objInfo.classId) || string.IsNullOrEmpty(objInfo.idObject))
            return boObject;

        try
        {
            obj = _polynomApi.GetObject();
        }
        catch (Exception e)
        {
            Logger.LogException(e);
            throw new BoObjectLookupException(e.Message);
        }

        if (obj == null)
            return boObject;

        // Class ids compare case-insensitively. A null Classes array or no match throws
        // BoClassLookupException, and SingleOrDefault throws InvalidOperationException if two
        // sources share the id.
        var classInfo = source.Classes?.EmptyIfNull().SingleOrDefault(x => objInfo.classId.EqualsIgnoreCase(x.ClassId));
        if (classInfo == null)
            throw new BoClassLookupException(objInfo.classId);

        // Product and state expressions resolve only from the object itself (searchInSubclass
        // false) and join all resolved values with spaces.
        if (!string.IsNullOrEmpty(classInfo.Product))
            boObject.Product = ProcessStringSource(obj, classInfo.Product, false);
        if (!string.IsNullOrEmpty(classInfo.State))
            boObject.State = ProcessStringSource(obj, classInfo.State, false);
        // The location comes from the object's own BOLocation attribute and stays null when that
        // attribute is absent.
        boObject.Location = obj.Attributes.List.FirstOrDefault(attr => attr.Name == "BOLocation")?.Value;
        // Unlike product and state, attribute expressions may start from a direct child object
        // whose class matches the expression's class id.
        boObject.Attributes = GetAttributes(source.Classes?.EmptyIfNull()
            .SingleOrDefault(x => objInfo.classId.EqualsIgnoreCase(x.ClassId))
            ?.Attributes.EmptyIfNull(), obj);
        boObject.Links = GetLinks(_polynomApi, classInfo.Links.EmptyIfNull());
        return boObject;
    }

    // Обрабатывает источник полей вида Класс1[.Класс2][.Атрибут1[.Атрибут2...]], взависимости
    // от типа узла делает запрос атрибута или подкласса внутри узла, в случае отсутствия дочернего
    // узла устанавливает полю значение null
    private static string ProcessStringSource(PolynomObject obj, string source, bool searchInSubclass)
    {
        var expList = ProcessExpressions(obj, source, searchInSubclass);
        // Example: the source "Part.Name;Part.Code", where Name resolves to " Bolt " and Code is
        // missing, gives "Bolt". If nothing resolves, the result is an empty string, not null.
        var expListStr = string.Join(" ", expList.Select(x => FindValue(x)?.Trim()).Where(x => !string.IsNullOrEmpty(x)));
        return expListStr;
    }

    private static string FindValue(PolynomAttribute attr)
    {
        // A nested attribute named Value takes precedence; when it is missing or holds null, the
        // attribute's own Value is used.
        return attr?.Attributes?.List.FirstOrDefault(a => a.Name == "Value")?.Value ?? attr?.Value;
    }

    private static List<PolynomAttribute> ProcessExpressions(PolynomObject obj, string source, bool searchInSubclass)
    {
        // Empty pieces between ';' are skipped and unresolved expressions are dropped, keeping
        // order; a malformed expression's exception is not caught here.
        return source.Split(new[] { ';' }, StringSplitOptions.RemoveEmptyEntries)
            .Select(x => ProcessExpression(obj, searchInSubclass, x))
            .Where(x => !(x is null)).ToList();
    }

    // Обрабатывает выражение вида Класс1[.Класс2][.Атрибут1[.Атрибут2...]]
    // Возвращает значение атрибута или null
    private static PolynomAttribute ProcessExpression(PolynomObject obj, bool searchInSubClass, in string expression)
    {
        var expr = ParseExpression(expression);
        var visitor = new ExpressionVisitor(searchInSubClass, expr);
        return visitor.VisitAttribute(obj);
    }

    private static BoExpression ParseExpression(in string expression)
    {
        var parser = new ExpressionParser(expression);
        return parser.Parse();
    }

    // Находит значения атрибутов по их констектам
    private static BoAttributeValue[] GetAttributes(IEnumerable<BoAttributeSource> sources, PolynomObject obj)
    {
        // Only sources that produced a value are returned, in source order; an unresolved
        // attribute is omitted rather than returned with a null value.
        return sources
            .Select(attr => (attr, value: ProcessAttributeSource(attr.Name, obj, attr.Source, true, attr.IsNumber)))
            .Where(a => a.value != null).Select(a => a.value).ToArray();
    }

    // Находит значение атрибута по его констекту. В случае отсутствия атрибута устанавливает значению null.
    private static BoAttributeValue ProcessAttributeSource(
        string attributeName,
        PolynomObject obj,
        string source,
        bool searchInSubclass,
        bool isNumber)
    {
        string value;
        string idUnit = null;

        // For numbers only the first resolved expression counts, and its unit comes from its
        // MeasureUnitId child; the value stays an unparsed string.
        if (isNumber)
        {
            var srcAttr = ProcessExpressions(obj, source, searchInSubclass).FirstOrDefault();
            if (srcAttr == null)
                return null;
            value = FindValue(srcAttr);
            idUnit = FindIdUnit(srcAttr);
        }
        else
        {
            value = ProcessStringSource(obj, source, searchInSubclass);
        }

        // An empty result from either branch leaves the attribute out.
        if (string.IsNullOrEmpty(value))
            return null;
        return new BoAttributeValue
        {
            Name = attributeName,
            Value = value,
            IdUnit = idUnit
        };
    }

    private static string FindIdUnit(PolynomAttribute attr)
    {
        return attr?.Attributes?.List.FirstOrDefault(a => a.Name == "MeasureUnitId")?.Value;
    }

    /// <summary>
    /// Falls back to the attribute's own Value when the named child is absent, so the MinValue and
    /// MaxValue lookups in GetQuantity can read that own Value too.
    /// </summary>
    private static string FindAttrValueByName(PolynomAttribute attr, string name)
    {
        return attr?.Attributes?.List.FirstOrDefault(a => a.Name == name)?.Value ?? attr?.Value;
    }

    private static BoLinkInstance[] GetLinks(PolynomApi polynomApi, IEnumerable<BoLinkSource> linkSources)
    {
        // An empty link list returns at once without calling GetObjectLinks.
        var classIds = linkSources.Select(x => x.LinkBoCode).ToArray();
        if (classIds.Length == 0)
            return Array.Empty<BoLinkInstance>();

        // All link classes are requested in one call. Each link source then takes the first
        // returned object whose ClassId equals its LinkBoCode exactly (case-sensitive, unlike the
        // lookup in GetObject), and a source with no such object is skipped.
        var collection = polynomApi.GetObjectLinks(classIds);
        var list = new List<BoLinkInstance>();

        foreach (var linkSource in linkSources)
        {
            var linkObject = ExpressionVisitor.GetEnumerable(collection)
                .FirstOrDefault(o => o.ClassId == linkSource.LinkBoCode);
            if (linkObject is null)
                continue;

            // Each child of class LinkInstance yields one BoLinkInstance; two sources with the
            // same LinkBoCode emit the same instances twice.
            var linkExpCollection = ExpressionVisitor.GetEnumerable(linkObject.Objects)
                .Where(o => o.ClassId == "LinkInstance");

            foreach (var linkInstance in linkExpCollection)
            {
                list.Add(GetLinkInstance(linkInstance, linkSource));
            }
        }

        return list.ToArray();
    }

    private static BoLinkInstance GetLinkInstance(PolynomObject instance, BoLinkSource linkSource)
    {
        var linkedObjectBoLocation = instance.Attributes.List.FirstOrDefault(attr => attr.Name == "LinkedObjectBOLocation")?.Value;

        // A missing or unparsable tolerance counts as 0; parsing uses the current culture's number
        // format.
        static double FindLowerTolerance(PolynomAttribute attr)
        {
            var val = attr?.Attributes?.List.FirstOrDefault(a => a.Name == "LowerTolerance")?.Value;
            if (!double.TryParse(val, out var dblVal))
                return 0;
            return dblVal;
        }

        static double FindUpperTolerance(PolynomAttribute attr)
        {
            var val = attr?.Attributes?.List.FirstOrDefault(a => a.Name == "UpperTolerance")?.Value;
            if (!double.TryParse(val, out var dblVal))
                return 0;
            return dblVal;
        }

        // A link instance without LinkedObjectBOLocation aborts the whole GetObject call.
        if (string.IsNullOrEmpty(linkedObjectBoLocation))
            throw new BoObjectLookupException("Свойство LinkedObjectBOLocation не найдено");

        // Without a quantity expression the link gets exactly 1 and an empty-string unit.
        double minQuantity = 1;
        double maxQuantity = 1;
        var idUnit = "";

        if (!string.IsNullOrWhiteSpace(linkSource.QuantityBoCode))
        {
            // With searchInSubclass false the expression's class id must equal the instance's
            // class, LinkInstance. Example: Value 2, LowerTolerance -0.5 and UpperTolerance 0.5
            // give MinQuantity 1.5 and MaxQuantity 2.5. If nothing resolves, both stay 1 and
            // IdUnit becomes null.
            var attr = ProcessExpressions(instance, linkSource.QuantityBoCode, false).FirstOrDefault();
            GetQuantity(attr, out minQuantity, out maxQuantity);
            minQuantity += FindLowerTolerance(attr);
            maxQuantity += FindUpperTolerance(attr);
            idUnit = FindIdUnit(attr);
        }

        return new BoLinkInstance
        {
            LinkCode = linkSource.LinkBoCode,
            LoodsmanTypeLinkName = linkSource.TypeLinkName,
            LinkedObjectBoLocation = linkedObjectBoLocation,
            LinkedObjectLoodsmanTypeName = linkSource.ChildType,
            MinQuantity = minQuantity,
            MaxQuantity = maxQuantity,
            IdUnit = idUnit,
            Attributes = GetAttributes(linkSource.LinkAttributes, instance)
        };
    }

    /// <summary>
    /// A numeric Value, from the nested child or the attribute itself, sets both bounds. Otherwise
    /// MinValue and MaxValue are read, and each keeps the default 1 when it does not parse. A blank
    /// MinValue leaves both at 1 even if MaxValue is set. Example: no usable Value, MinValue "2"
    /// and MaxValue "5" give 2 and 5.
    /// </summary>
    internal static void GetQuantity(PolynomAttribute attr, out double minValue, out double maxValue)
    {
        maxValue = minValue = 1;
        if (attr == null)
            return;

        var value = FindAttrValueByName(attr, "Value");
        if (!string.IsNullOrWhiteSpace(value) && double.TryParse(value, out var valueNum))
        {
            maxValue = minValue = valueNum;
            return;
        }

        var minValueStr = FindAttrValueByName(attr, "MinValue");
        var maxValueStr = FindAttrValueByName(attr, "MaxValue");

        if (string.IsNullOrWhiteSpace(minValueStr)) return;
        if (double.TryParse(minValueStr, out var minValueNumber))
            minValue = minValueNumber;
        if (double.TryParse(maxValueStr, out var maxValueNumber))
            maxValue = maxValueNumber;
    }
}
