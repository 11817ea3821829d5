/*
 * Builds a BoObjectValue for an object found by location through PolynomApi, driven by a
 * BoObjectSource that gives, per class, the expressions for product, state, attributes and links.
 * GetObject locates the object, fetches it and picks the class entry matching its class id. Each
 * ';'-separated expression is then parsed by ExpressionParser and resolved against the object by
 * ExpressionVisitor. Links come from one GetObjectLinks call covering every configured link code,
 * and each link instance becomes a BoLinkInstance with its quantity range and link attributes.
 */
using Welletec.Plm.AppServer.BoReference.Models;
using Welletec.Plm.AppServer.BoReference.Services;
using Welletec.Plm.AppServer.Data.Storages.Concept;
using Welletec.Plm.AppServer.Polynom;
using Welletec.Plm.Common.Extensions;
using Welletec.Plm.Common.Log;
using Welletec.Polynom.Api;
using Welletec.Polynom.Api.Business;
using Welletec.Polynom.Api.Public;
using Welletec.Polynom.Api.Services;
using Microsoft.Extensions.Options;
using System;
using System.Collections.Generic;
using System.Linq;
using PolynomAttribute = Welletec.Plm.AppServer.Polynom.PolynomAttribute;
using PolynomObject = Welletec.Plm.AppServer.Polynom.PolynomObject;

namespace Welletec.Plm.AppServer.BoReference.Polynom
{
	public class BoPolynomReferenceProvider : IBoReferenceProvider
    {
        private readonly PolynomApi _polynomApi;

        public BoPolynomReferenceProvider(PolynomApi polynomApi)
        {
            _polynomApi = polynomApi;
        }

        /// <summary>
        /// Errors from LocateObject and GetObject are logged and rethrown as
        /// BoObjectLookupException carrying only the message, so the original exception type is not
        /// passed on.
        /// </summary>
        public BoObjectValue GetObject(string location, BoObjectSource source)
        {
            var result = new BoObjectValue();

            (string classId, string absoluteCode) objInfo;
            try
            {
                objInfo = _polynomApi.LocateObject(location);
            }
            catch (System.Exception ex)
            {
                Logger.LogException(ex);
                throw new BoObjectLookupException(ex.Message);
            }
            result.ClassId = objInfo.classId;

            // ClassId is recorded before this check, so a location with a class but no absolute
            // code, or a null fetched object, returns a result with only ClassId set.
            if (string.IsNullOrEmpty(objInfo.classId) || string.IsNullOrEmpty(objInfo.absoluteCode))
                return result;

            PolynomObject obj;
            try
            {
                obj = _polynomApi.GetObject();
            }
            catch (Exception ex)
            {
                Logger.LogException(ex);
                throw new BoObjectLookupException(ex.Message);
            }

            if (obj is null)
                return result;

            // Matching is case-insensitive; SingleOrDefault throws InvalidOperationException if
            // two class entries match, and no match raises BoClassLookupException.
            var classSource = source.Classes
                .EmptyIfNull()
                .SingleOrDefault(x => objInfo.classId.EqualsIgnoreCase(x.ClassId));

            if (classSource is null)
                throw new BoClassLookupException(objInfo.classId);

            // Product and State are resolved on the object itself with searchInSubclass false and
            // stay null when the class entry has no expression for them; attributes pass true.
            if (!string.IsNullOrEmpty(classSource.Product))
                result.Product = ProcessStringSource(obj, classSource.Product, searchInSubclass: false);
            if (!string.IsNullOrEmpty(classSource.State))
                result.State = ProcessStringSource(obj, classSource.State, searchInSubclass: false);
            // Null when the object has no BOLocation attribute.
            result.Location = obj.Attributes.List.FirstOrDefault(attr => attr.Name == "BOLocation")?.Value;
            result.Attributes = GetAttributes(source.Classes
                .EmptyIfNull()
                .SingleOrDefault(x => objInfo.classId.EqualsIgnoreCase(x.ClassId))
                .Attributes
                .EmptyIfNull(), obj);
            result.Links = GetLinks(_polynomApi, classSource.Links.EmptyIfNull());
            return result;
        }

        /// <summary>
        /// Trims each found value, drops empty ones and joins the rest with one space; for example,
        /// source Part.Name;Part.Code with values " Bolt " and "12" gives "Bolt 12", and if nothing
        /// is found the result is an empty string.
        /// </summary>
        private static string ProcessStringSource(PolynomObject obj, string source, bool searchInSubclass)
        {
            var pattern = ProcessExpressions(obj, source, searchInSubclass);
            var @string = string.Join(" ", pattern
                .Select(x => FindValue(x)?.Trim())
                .Where(x => !string.IsNullOrEmpty(x)));
            return @string;
        }

        /// <summary>
        /// Prefers a child attribute named Value and falls back to the attribute's own Value; a
        /// null attr gives null.
        /// </summary>
        private static string FindValue(PolynomAttribute attr)
        {
            return attr?.Attributes?.List.FirstOrDefault(a => a.Name == "Value")?.Value ?? attr?.Value;
        }

        /// <summary>
        /// Empty segments, such as one after a trailing ';', are skipped, and expressions the
        /// visitor resolves to null are dropped, so only found attributes remain, in source order.
        /// </summary>
        private static List<PolynomAttribute> ProcessExpressions(PolynomObject obj, string source, bool searchInSubclass)
        {
            return source.Split(';', StringSplitOptions.RemoveEmptyEntries)
                .Select(x => ProcessExpression(obj, searchInSubclass, x))
                .Where(x => x != null)
                .ToList();
        }

        private static PolynomAttribute ProcessExpression(PolynomObject obj, bool searchInSubclass, string expression)
        {
            return new ExpressionVisitor(searchInSubclass, ParseExpression(expression)).VisitAttribute(obj);
        }

        private static BoExpression ParseExpression(string expression)
        {
            return new ExpressionParser(expression).Parse();
        }

        /// <summary>
        /// Sources whose value comes out null or empty are omitted, so the array can be shorter
        /// than sources while keeping their order.
        /// </summary>
        private static BoAttributeValue[] GetAttributes(IEnumerable<BoAttributeSource> sources, PolynomObject obj)
        {
            return sources
                .Select(attr => (attr: attr, value: ProcessAttributeSource(attr.Name, obj, attr.Source, true, attr.IsNumber)))
                .Where(a => a.value is not null)
                .Select(a => a.value)
                .ToArray();
        }

        private static BoAttributeValue ProcessAttributeSource(string attributeName, PolynomObject obj, string source, bool searchInSubclass, bool isNumber)
        {
            string attrValue;
            string idUnit = null;
            // Numeric attributes use only the first resolved expression and take its MeasureUnitId
            // as the unit; text attributes join all expressions and get no unit.
            if (isNumber)
            {
                var attr = ProcessExpressions(obj, source, searchInSubclass).FirstOrDefault();
                if (attr is null)
                    return null;
                attrValue = FindValue(attr);
                idUnit = FindIdUnit(attr);
            }
            else
            {
                attrValue = ProcessStringSource(obj, source, searchInSubclass);
            }
            if (string.IsNullOrEmpty(attrValue))
                return null;
            var result = new BoAttributeValue
            {
                Name = attributeName,
                Value = attrValue,
                IdUnit = idUnit
            };
            return result;
        }

        private static string FindIdUnit(PolynomAttribute attr)
        {
            return attr?.Attributes?.List.FirstOrDefault(a => a.Name == "MeasureUnitId")?.Value;
        }

        private static string FindAttrValueByName(PolynomAttribute attr, string name)
        {
            return attr?.Attributes?.List.FirstOrDefault(a => a.Name == name)?.Value ?? attr?.Value;
        }

        /// <summary>
        /// With no link sources the API is not called and an empty array is returned.
        /// </summary>
        private static BoLinkInstance[] GetLinks(PolynomApi polynomApi, IEnumerable<BoLinkSource> linkSources)
        {
            var linkBoCodes = linkSources
                .Select(x => x.LinkBoCode)
                .ToArray();
            if (linkBoCodes.Length == 0)
                return Array.Empty<BoLinkInstance>();
            var links = polynomApi.GetObjectLinks(linkBoCodes);
            var linkInstances = new List<BoLinkInstance>();
            foreach (var linkSource in linkSources)
            {
                // The first set whose ClassId equals the code (case-sensitive) is used, sources
                // without a set are skipped, and only objects of class LinkInstance become
                // instances.
                var linkSetCollection = ExpressionVisitor.GetEnumerable(links)
                    .FirstOrDefault(o => o.ClassId == linkSource.LinkBoCode);
                if (linkSetCollection is null)
                    continue;
                var linkCollection = ExpressionVisitor.GetEnumerable(linkSetCollection.Objects)
                    .Where(o => o.ClassId == "LinkInstance");
                foreach (var instance in linkCollection)
                {
                    linkInstances.Add(GetLinkInstance(instance, linkSource));
                }
            }
            return linkInstances.ToArray();
        }

        private static BoLinkInstance GetLinkInstance(PolynomObject instance, BoLinkSource linkSource)
        {
            var childBoLocation = instance.Attributes.List
                .FirstOrDefault(attr => attr.Name == "LinkedObjectBOLocation")?.Value;

			// One instance without LinkedObjectBOLocation aborts the whole GetObject call.
			if (string.IsNullOrEmpty(childBoLocation))
                throw new BoObjectLookupException($"Свойство LinkedObjectBOLocation не найдено");

            // Without a QuantityBoCode the link is exactly 1 with an empty unit.
            double minQuantity = 1, maxQuantity = 1;
			string idUnit = "";

			if (!string.IsNullOrWhiteSpace(linkSource.QuantityBoCode))
            {
                var attr = ProcessExpressions(instance, linkSource.QuantityBoCode, searchInSubclass: false).FirstOrDefault();
				GetQuantityRange(attr, out minQuantity, out maxQuantity);

				// Tolerances shift the ends: Value 10 with LowerTolerance -0.5 and UpperTolerance
				// 0.2 gives 9.5 to 10.2. If the expression resolves to nothing, the range stays 1
				// to 1 and idUnit becomes null.
				minQuantity += FindLowerTolerance(attr);
				maxQuantity += FindUpperTolerance(attr);
				idUnit = FindIdUnit(attr);
			}

			return new BoLinkInstance
            {
                LinkCode = linkSource.LinkBoCode,
                LoodsmanTypeLinkName = linkSource.TypeLinkName,
                LinkedObjectBoLocation = childBoLocation,
                LinkedObjectLoodsmanTypeName = linkSource.ChildType,
                MinQuantity = minQuantity,
                MaxQuantity = maxQuantity,
				IdUnit = idUnit,
				Attributes = GetAttributes(linkSource.LinkAttributes, instance)
            };
        }

		/// <summary>
		/// Both ends start at 1. A Value that parses sets both ends; otherwise a non-blank MinValue
		/// leads to MinValue and MaxValue being parsed separately, and each keeps 1 on failure. A
		/// missing child falls back to the attribute's own Value. double.TryParse uses the current
		/// culture.
		/// </summary>
		internal static void GetQuantityRange(PolynomAttribute attr, out double minValue, out double maxValue)
		{
			maxValue = minValue = 1;
			if (attr == null) return;

			string SValue, SMinValue, SMaxValue;

            SValue = FindAttrValueByName(attr, "Value");
			if (!string.IsNullOrWhiteSpace(SValue) && double.TryParse(SValue, out double value))
			{
				maxValue = minValue = value;
				return;
			}

			SMinValue = FindAttrValueByName(attr, "MinValue");
			SMaxValue = FindAttrValueByName(attr, "MaxValue");
			if (!string.IsNullOrWhiteSpace(SMinValue))
			{
				if (double.TryParse(SMinValue, out double result)) minValue = result;
				if (double.TryParse(SMaxValue, out result)) maxValue = result;
			}
		}
		/// <summary>
		/// A missing or unparseable tolerance counts as 0 and leaves that end unchanged.
		/// </summary>
		private static double FindLowerTolerance(PolynomAttribute attr)
        {
			if (!double.TryParse(attr?.Attributes?.List.FirstOrDefault(a => a.Name == "LowerTolerance")?.Value, out double value)) { return 0; }

			return value;
        }

		private static double FindUpperTolerance(PolynomAttribute attr)
		{
            if (!double.TryParse(attr?.Attributes?.List.FirstOrDefault(a => a.Name == "UpperTolerance")?.Value, out double value)) { return 0; }

			return value;
		}
	}
}
