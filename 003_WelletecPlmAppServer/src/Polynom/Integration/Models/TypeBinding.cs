using System.Collections.Generic;

namespace Welletec.Plm.AppServer.Polynom.Integration.Models
{
   /// <summary>
   /// A binding of a type to a concept of the catalogue (by group and concept name) with the rules of its key
   /// attribute, states, attributes and links.
   /// </summary>
   public class TypeBinding
   {
      public int Id { get; set; }
      public int Order { get; set; }
      public string GroupName { get; set; }
      public string ConceptName { get; set; }
      public BindingRule BindingRule { get; set; }
      public BindingRule KeyAttrBindingRule { get; set; }
      public StateAssociation StateAssociation { get; set; }
      public List<DependentAttrAssociation> DependentAttrAssociations { get; set; }
      public List<DependentLinkAttrAssociation> DependentLinkAttrAssociations { get; set; }
      public List<LinkAssociation> LinkAssociations { get; set; }
   }

   /// <summary> The state rule of a binding and the catalogue state values of each type state (joined by ';'). </summary>
   public class StateAssociation
   {
      /// <summary> The type binding whose state rule it is. </summary>
      public int Id { get; set; }
      public BindingRule BindingRule { get; set; }
      public Dictionary<string, string> StatesMap { get; set; }
   }

   public class DependentAttrAssociation
   {
      public int BindingRuleId { get; set; }
      public string Name { get; set; }
      public bool AllowEdit { get; set; }
      public BindingRule BindingRule { get; set; }
   }

   public class DependentLinkAttrAssociation : DependentAttrAssociation, ILinkAttrAssociation
   {
      public int TypeAndTypeId { get; set; }
      public int ParentId { get; set; }
      public string ParentName { get; set; }
      public int LinkId { get; set; }
      public string LinkName { get; set; }
   }

   public class LinkAssociation
   {
      public int LinkId { get; set; }
      public string LinkName { get; set; }
      public string ChildType { get; set; }
      public bool IsQuantity { get; set; }
      public BindingRule BindingRule { get; set; }
      public List<QuantityAttrAssociation> QuantityAttrAssociations { get; set; }
   }

   public class QuantityAttrAssociation
   {
      public string Name { get; set; }
      public int Order { get; set; }
      public BindingRule BindingRule { get; set; }
   }
}
