// Stand-in for the MDM client library's object model (Welletec.Polynom.Api: elements, their properties, links, documents,
// concepts, groups and link definitions, the members BoReference/PreviewBoObjectProvider calls), which is not served. A
// session's catalogue is the local file polynom-objects.json beside the program (stubs/PolynomApi/polynom-objects.json): its
// objects (a location, a class, the concepts they realise, their properties — a value with an optional unit, range and
// tolerances —, their links by link definition to other objects, with the properties of each link instance, and their
// documents), its groups (a location and the objects they contain), concepts, link definitions and property definitions.
using System.Text.Json;

namespace Welletec.Polynom.Api
{
   public interface IConcept
   {
      string AbsoluteCode { get; }
   }

   public interface IPropertyDefinition
   {
      string AbsoluteCode { get; }

      string Name { get; }
   }

   public interface IPropertySource
   {
      string AbsoluteCode { get; }
   }

   /// <summary> The contract's source of a property; the stand-in's properties have none (their definition names them). </summary>
   public interface IContractPropertySource
   {
      string AbsoluteCode { get; }

      IPropertySource PropertySource { get; }
   }

   public interface IProperty
   {
      IPropertyDefinition Definition { get; }

      IContractPropertySource ContractPropertySource { get; }

      string Value { get; }

      string UnitId { get; }

      double? MinValue { get; }

      double? MaxValue { get; }

      double? LowerTolerance { get; }

      double? UpperTolerance { get; }
   }

   public interface IPropertyOwner
   {
      IReadOnlyList<IProperty> Properties { get; }

      bool Realizes(IConcept concept);
   }

   public interface IPropertyOwnerScope
   {
      bool Contains(IPropertyOwner owner);
   }

   public interface ILinkable
   {
      IElement LinkedElement { get; }
   }

   public interface ILinkDefinitionSide
   {
      ILinkDefinition Definition { get; }
   }

   public interface ILinkDefinition
   {
      string AbsoluteCode { get; }

      ILinkDefinitionSide Source { get; }

      ILinkDefinitionSide Destination { get; }
   }

   /// <summary> The elements an element is linked to on one side of a link definition. </summary>
   public interface ILink
   {
      IReadOnlyList<ILinkable> LinkedItems { get; }

      /// <summary> The properties of the link instance to the element. </summary>
      IPropertyOwner GetLinkInstance(IElement element);
   }

   public interface IDocument : IPropertyOwner
   {
   }

   public interface IOwnedDocument
   {
      IDocument Document { get; }
   }

   public interface IElement : IPropertyOwner, ILinkable
   {
      string Location { get; }

      string ClassId { get; }

      IReadOnlyList<IOwnedDocument> AllDocuments { get; }

      /// <summary> The link on this side of its definition (the element as its source, or as its destination); null when none. </summary>
      ILink GetLink(ILinkDefinitionSide side);
   }

   /// <summary> The catalogue of polynom-objects.json. </summary>
   internal sealed class Catalogue
   {
      private sealed record PropertyData(string Code, string Value, string UnitId, double? Min, double? Max, double? LowerTolerance, double? UpperTolerance);

      private sealed record LinkItemData(string Location, PropertyData[] Properties);

      private sealed record LinkData(string Definition, LinkItemData[] Items);

      private sealed record ObjectData(string Location, string ClassId, string[] Concepts, PropertyData[] Properties, LinkData[] Links, ObjectData[] Documents);

      private sealed record GroupData(string Location, string[] Members);

      private sealed record Data(string[] Concepts, string[] LinkDefinitions, Definition[] Properties, GroupData[] Groups, ObjectData[] Objects);

      private sealed record Code(string AbsoluteCode) : IConcept;

      private sealed record Definition(string AbsoluteCode, string Name) : IPropertyDefinition;

      private sealed record Property(IPropertyDefinition Definition, PropertyData Data) : IProperty
      {
         public IContractPropertySource ContractPropertySource => null;
         public string Value => Data.Value;
         public string UnitId => Data.UnitId;
         public double? MinValue => Data.Min;
         public double? MaxValue => Data.Max;
         public double? LowerTolerance => Data.LowerTolerance;
         public double? UpperTolerance => Data.UpperTolerance;
      }

      private sealed class Owner(Catalogue catalogue, PropertyData[] properties, string[] concepts) : IPropertyOwner
      {
         public IReadOnlyList<IProperty> Properties { get; } = (properties ?? []).Select(p => (IProperty)new Property(catalogue.DefinitionOf(p.Code), p)).ToList();

         public bool Realizes(IConcept concept) => (concepts ?? []).Contains(concept?.AbsoluteCode);
      }

      private sealed class Element(Catalogue catalogue, ObjectData data) : IElement, IDocument, IOwnedDocument
      {
         private readonly Owner _owner = new(catalogue, data.Properties, data.Concepts);

         public string Location => data.Location;
         public string ClassId => data.ClassId;
         public IReadOnlyList<IProperty> Properties => _owner.Properties;
         public bool Realizes(IConcept concept) => _owner.Realizes(concept);
         public IElement LinkedElement => this;
         public IDocument Document => this;
         public IReadOnlyList<IOwnedDocument> AllDocuments => (data.Documents ?? []).Select(d => (IOwnedDocument)new Element(catalogue, d)).ToList();

         public ILink GetLink(ILinkDefinitionSide side)
         {
            if (side == null)
               return null;
            var code = side.Definition.AbsoluteCode;
            var items = side == side.Definition.Source
               ? (data.Links ?? []).Where(l => l.Definition == code).SelectMany(l => l.Items ?? []).ToList()
               : catalogue._data.Objects.SelectMany(o => (o.Links ?? []).Where(l => l.Definition == code && (l.Items ?? []).Any(i => i.Location == Location))
                  .Select(l => new LinkItemData(o.Location, l.Items.First(i => i.Location == Location).Properties))).ToList();
            return items.Count == 0 ? null : new Link(catalogue, items);
         }
      }

      private sealed class Link(Catalogue catalogue, List<LinkItemData> items) : ILink
      {
         public IReadOnlyList<ILinkable> LinkedItems => items.Select(i => catalogue.Locate(i.Location)).OfType<ILinkable>().ToList();

         public IPropertyOwner GetLinkInstance(IElement element) =>
            items.Where(i => i.Location == element?.Location).Select(i => new Owner(catalogue, i.Properties, null)).FirstOrDefault();
      }

      private sealed class Side(ILinkDefinition definition) : ILinkDefinitionSide
      {
         public ILinkDefinition Definition => definition;
      }

      private sealed class LinkDefinition : ILinkDefinition
      {
         public LinkDefinition(string code)
         {
            AbsoluteCode = code;
            Source = new Side(this);
            Destination = new Side(this);
         }

         public string AbsoluteCode { get; }
         public ILinkDefinitionSide Source { get; }
         public ILinkDefinitionSide Destination { get; }
      }

      private sealed class Group(GroupData data) : IPropertyOwnerScope
      {
         public bool Contains(IPropertyOwner owner) => owner is IElement e && (data.Members ?? []).Contains(e.Location);
      }

      private readonly Data _data;

      private Catalogue(Data data) => _data = data;

      public static readonly Lazy<Catalogue> Instance = new(() => new Catalogue(JsonSerializer.Deserialize<Data>(
         File.ReadAllText(Path.Combine(AppContext.BaseDirectory, "polynom-objects.json")), new JsonSerializerOptions(JsonSerializerDefaults.Web))));

      private IPropertyDefinition DefinitionOf(string code) =>
         (_data.Properties ?? []).FirstOrDefault(p => p.AbsoluteCode == code) ?? new Definition(code, code);

      public IReadOnlyList<IPropertyDefinition> PropertyDefinitions => _data.Properties ?? [];

      /// <summary> The object (an IElement) or the group (an IPropertyOwnerScope) at the location; null when there is none. </summary>
      public object Locate(string location) =>
         (object)_data.Objects.Where(o => o.Location == location).Select(o => new Element(this, o)).FirstOrDefault()
         ?? (_data.Groups ?? []).Where(g => g.Location == location).Select(g => new Group(g)).FirstOrDefault();

      /// <summary> The concept or link definition of the absolute code; null when the catalogue has none. </summary>
      public T Get<T>(string absoluteCode) where T : class =>
         typeof(T) == typeof(IConcept) && (_data.Concepts ?? []).Contains(absoluteCode) ? new Code(absoluteCode) as T
         : typeof(T) == typeof(ILinkDefinition) && (_data.LinkDefinitions ?? []).Contains(absoluteCode) ? new LinkDefinition(absoluteCode) as T
         : null;
   }
}
