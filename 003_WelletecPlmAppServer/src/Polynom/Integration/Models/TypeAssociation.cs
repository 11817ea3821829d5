using System.Collections.Generic;
using Welletec.Plm.AppServer.WebApi.Enums;

namespace Welletec.Plm.AppServer.Polynom.Integration.Models
{
   /// <summary>
   /// A type's association with the external catalogue as the metadata cache holds it: its integration (server,
   /// association type, type bindings) and its independent attributes.
   /// </summary>
   public class TypeAssociation
   {
      public int Id { get; set; }
      public string Name { get; set; }
      public bool IsIntegrated { get; set; }
      public bool HasIndependentAttributes { get; set; }
      public bool AllowNonBoObjects { get; set; }
      public AssociationTypeWithPolynomEnum? AssociationType { get; set; }
      public string Server { get; set; }
      public List<TypeBinding> TypeBindings { get; set; }
      public List<IndependentAttrAssociation> IndependentAttrAssociations { get; set; }
      public List<IndependentLinkAttrAssociation> IndependentLinkAttrAssociations { get; set; }
   }

   /// <summary> An attribute of the type bound to the catalogue independently of the type bindings. </summary>
   public class IndependentAttrAssociation
   {
      public string Name { get; set; }
      public bool AllowEdit { get; set; }
      public List<IndependentAttrBinding> BindingRules { get; set; }
   }

   public class IndependentLinkAttrAssociation : IndependentAttrAssociation, ILinkAttrAssociation
   {
      public int TypeAndTypeId { get; set; }
      public int ParentId { get; set; }
      public string ParentName { get; set; }
      public int LinkId { get; set; }
      public string LinkName { get; set; }
   }

   public class IndependentAttrBinding
   {
      public int BindingRuleId { get; set; }
      public int Order { get; set; }
      public string GroupName { get; set; }
      public string ConceptName { get; set; }
      public BindingRule BindingRule { get; set; }
   }
}
