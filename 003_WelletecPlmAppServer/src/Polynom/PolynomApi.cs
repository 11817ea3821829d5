using System.Collections.Generic;
using System.Linq;
using Welletec.Plm.AppServer.BoReference.Models;
using Welletec.Polynom.Api;
using ISession = Welletec.Polynom.Api.ISession;

namespace Welletec.Plm.AppServer.Polynom
{
   /// <summary>
   /// The catalogue's objects in an MDM session, as BoReference/PreviewBoObjectProvider reads them: an object is located
   /// first (LocateObject), then read (GetObject); concepts and link definitions by their absolute codes; the value of a
   /// property as an attribute value.
   /// </summary>
   public class PolynomApi
   {
      private readonly ISession _session;
      private IElement _located;

      public PolynomApi(ISession session) => _session = session;

      /// <summary> The class and location of the object at the location (nulls when there is none); GetObject reads it. </summary>
      public (string ClassId, string AbsoluteCode) LocateObject(string location)
      {
         _located = _session.Locate(location) as IElement;
         return (_located?.ClassId, _located?.Location);
      }

      /// <summary> The object LocateObject found, its properties as attributes; null when it found none. </summary>
      public PolynomObject GetObject() => _located == null ? null : new PolynomObject
      {
         ClassId = _located.ClassId,
         ApiObject = _located,
         Attributes = new PolynomAttributeCollection
         {
            List = _located.Properties.Select(p => new PolynomAttribute { Name = p.Definition?.AbsoluteCode, Value = p.Value }).ToList()
         }
      };

      /// <summary> The object or group at the location. </summary>
      public object Locate(string location) => _session.Locate(location);

      public T Get<T>(string absoluteCode) where T : class => string.IsNullOrEmpty(absoluteCode) ? null : _session.Get<T>(absoluteCode);

      /// <summary> The property's value, unit, range and tolerances as the value of the attribute name (the property's name when none). </summary>
      public BoAttributeValue ProcessPropertyValue(IProperty property, string name = null) => property == null ? null : new BoAttributeValue
      {
         Name = name ?? property.Definition?.Name,
         Value = property.Value,
         IdUnit = property.UnitId,
         MinQuantity = property.MinValue,
         MaxQuantity = property.MaxValue,
         LowerTolerance = property.LowerTolerance,
         UpperTolerance = property.UpperTolerance
      };

      /// <summary> The catalogue's property definitions. </summary>
      public IReadOnlyList<IPropertyDefinition> GetPropertyDefinitions() => _session.GetPropertyDefinitions();
   }

   public static class PolynomApiExtensions
   {
      /// <summary> The location the catalogue names the element by. </summary>
      public static string GetBOSimpleLocation(this IElement element) => element?.Location;
   }
}
