using System.Collections.Generic;
using System.Text.Json;

namespace Welletec.Plm.AppServer.Polynom.Integration.Models
{
   /// <summary>
   /// A rule binding a type, attribute, state or link to the external catalogue, stored as JSON: the concept and its
   /// group, the path of links that leads to it and the property it is read from. Each absent section stays null.
   /// </summary>
   public class BindingRule
   {
      private static readonly JsonSerializerOptions Options = new() { PropertyNameCaseInsensitive = true };

      public string Affiliation { get; set; }
      public ConceptObj Concept { get; set; }
      public GroupObj Group { get; set; }
      public List<PathObj> Path { get; set; }
      public PropertyObj Property { get; set; }

      /// <summary>
      /// Parses the stored text; malformed JSON raises JsonException, the text "null" gives null.
      /// </summary>
      public static BindingRule FromJson(string json) => JsonSerializer.Deserialize<BindingRule>(json, Options);

      public class ConceptObj
      {
         public string AbsoluteCode { get; set; }
         public string Name { get; set; }
         public string ObjectType { get; set; }
      }

      public class GroupObj
      {
         public string Name { get; set; }
         public string Location { get; set; }
      }

      public class LinkObj
      {
         public string AbsoluteCode { get; set; }
         public string Name { get; set; }
      }

      public class PathObj
      {
         public ConceptObj Concept { get; set; }
         public LinkObj Link { get; set; }
      }

      public class PropertyObj
      {
         public string Name { get; set; }
         public string AbsoluteCode { get; set; }
         public ConceptObj Concept { get; set; }
         public string ObjectType { get; set; }
      }
   }
}
