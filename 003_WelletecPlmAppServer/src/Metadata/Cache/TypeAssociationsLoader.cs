/*
 * Builds the type associations storage through a chain of stored-procedure calls. It reads one
 * list of types related to the catalogue, then each type's independent attributes with their
 * binding rules. For an integrated type it also reads, per binding rule, its state, key-attribute,
 * dependent-attribute, link and link-quantity rules. The Select chains are deferred, so the
 * queries run when the storage constructor builds its dictionary, all through the one session
 * passed in.
 */
using System.Collections.Generic;
using System.Linq;
using Welletec.Plm.AppServer.Metadata.Cache.Storages;
using Welletec.Plm.AppServer.Polynom.Integration.Models;
using Welletec.Plm.AppServer.WebApi.Enums;
using Welletec.Plm.DbAccess;

namespace Welletec.Plm.AppServer.Metadata.Cache
{
   /// <summary>
   /// Reads the associations of types with the external catalogue for the metadata cache: every type related to
   /// the catalogue with its independent attributes, and for an integrated type its bindings with their rules.
   /// </summary>
   internal static class TypeAssociationsLoader
   {
      /// <summary>
      /// Each returned row becomes one association keyed by _TYPE_ID; two rows with the same id
      /// would make the storage's ToDictionary throw. TypeBindings stays null, not empty, for a
      /// type that is not integrated.
      /// </summary>
      public static TypeAssociationsStorage Load(DbSession db) => new(
         DbLoodsmanSession.BO_GetTypeAndPolynomRelation(db, null, Result.List).Select(x =>
         {
            // Read once per type and split below. Rows with no _TYPE_AND_LINK_ATTR_ID are
            // attributes of the type itself and the others are link attributes, whose null ids
            // become 0. Each attribute then costs one more query for its binding rules.
            var independent = DbLoodsmanSession.BO_GetBOIndependentAttributes(db, x._TYPE_NAME, Result.List);
            return new TypeAssociation
            {
               Id = x._TYPE_ID,
               Name = x._TYPE_NAME,
               IsIntegrated = x._IS_INTEGRATED,
               HasIndependentAttributes = x._IS_INDEPENDENT,
               AllowNonBoObjects = x._ALLOW_NON_BO_OBJECTS,
               AssociationType = (AssociationTypeWithPolynomEnum)x._ASSOCIATION_TYPE,
               Server = x._SERVER,
               TypeBindings = x._IS_INTEGRATED ? LoadTypeBindings(db, x._TYPE_NAME) : null,
               IndependentAttrAssociations = independent.Where(a => a._TYPE_AND_LINK_ATTR_ID == null)
                  .Select(a => new IndependentAttrAssociation
                  {
                     Name = a._ATTRIBUTE_NAME,
                     AllowEdit = a._ALLOW_EDIT,
                     BindingRules = DbLoodsmanSession.BO_GetBOIndependentAttrBindingRules(db, x._TYPE_NAME, a._ATTRIBUTE_NAME, Result.List)
                        .Select(r => Binding(r._ID, r._ORDER, r._GROUP_NAME, r._CONCEPT_NAME, r._BINDING_RULE)).ToList()
                  }).ToList(),
               IndependentLinkAttrAssociations = independent.Where(a => a._TYPE_AND_LINK_ATTR_ID != null)
                  .Select(a => new IndependentLinkAttrAssociation
                  {
                     Name = a._ATTRIBUTE_NAME,
                     AllowEdit = a._ALLOW_EDIT,
                     TypeAndTypeId = a._TYPE_AND_TYPE_ID ?? 0,
                     ParentId = a._PARENT_ID ?? 0,
                     ParentName = a._PARENT_NAME,
                     LinkId = a._LINK_ID ?? 0,
                     LinkName = a._LINK_NAME,
                     BindingRules = DbLoodsmanSession.BO_GetBOIndependentLinkAttrBindingRules(db, x._TYPE_NAME, a._PARENT_NAME, a._LINK_NAME,
                           a._ATTRIBUTE_NAME, Result.List)
                        .Select(r => Binding(r._ID, r._ORDER, r._GROUP_NAME, r._CONCEPT_NAME, r._BINDING_RULE)).ToList()
                  }).ToList()
            };
         }));

      /// <summary>
      /// Produces one TypeBinding per type binding rule; the rule's group and concept select its
      /// state, key-attribute, dependent-attribute and link rules.
      /// </summary>
      private static List<TypeBinding> LoadTypeBindings(DbSession db, string type) =>
         DbLoodsmanSession.BO_GetBOTypeBindingRules(db, type, Result.List).Select(b =>
         {
            var (group, concept) = (b._GROUP_NAME, b._CONCEPT_NAME);
            // There is at most one state rule, and StateAssociation is null when there is none.
            // Otherwise StatesMap joins the catalogue state values of each state name with
            // semicolons: rows (Approved, A) and (Approved, B) give Approved → "A;B".
            var stateRule = DbLoodsmanSession.BO_GetBOStateBindingRule(db, type, group, concept, Result.SingleOrDefault);
            // Split like the independent attributes. A plain attribute takes its rule id from
            // _TYPE_AND_ATTRIBUTE_ID and a link attribute from _TYPE_AND_LINK_ATTR_ID, with 0 when
            // the id is null.
            var dependent = DbLoodsmanSession.BO_GetBODependentAttributeBindingRules(db, type, group, concept, Result.List);
            // StateAssociation reuses the binding's id. KeyAttrBindingRule is null when no key
            // rule row exists or its rule is empty. Each link association queries its quantity
            // rules by child type and link name.
            return new TypeBinding
            {
               Id = b._ID,
               Order = b._ORDER,
               GroupName = group,
               ConceptName = concept,
               BindingRule = Parse(b._BINDING_RULE),
               KeyAttrBindingRule = Parse(DbLoodsmanSession.BO_GetBOKeyAttrBindingRule(db, type, group, concept, Result.SingleOrDefault)?._BINDING_RULE),
               StateAssociation = stateRule == null ? null : new StateAssociation
               {
                  Id = b._ID,
                  BindingRule = Parse(stateRule._BINDING_RULE),
                  StatesMap = DbLoodsmanSession.BO_GetBOStateAndTypeStatesAll(db, type, group, concept, Result.List)
                     .GroupBy(s => s._STATE_NAME)
                     .ToDictionary(s => s.Key, s => string.Join(";", s.Select(v => v._BO_STATE_VALUE)))
               },
               DependentAttrAssociations = dependent.Where(a => a._TYPE_AND_LINK_ATTR_ID == null).Select(a => new DependentAttrAssociation
               {
                  BindingRuleId = a._TYPE_AND_ATTRIBUTE_ID ?? 0,
                  Name = a._ATTRIBUTE_NAME,
                  AllowEdit = a._ALLOW_EDIT,
                  BindingRule = Parse(a._BINDING_RULE)
               }).ToList(),
               DependentLinkAttrAssociations = dependent.Where(a => a._TYPE_AND_LINK_ATTR_ID != null).Select(a => new DependentLinkAttrAssociation
               {
                  BindingRuleId = a._TYPE_AND_LINK_ATTR_ID ?? 0,
                  Name = a._ATTRIBUTE_NAME,
                  AllowEdit = a._ALLOW_EDIT,
                  BindingRule = Parse(a._BINDING_RULE),
                  TypeAndTypeId = a._TYPE_AND_TYPE_ID ?? 0,
                  ParentId = a._PARENT_ID ?? 0,
                  ParentName = a._PARENT_NAME,
                  LinkId = a._LINK_ID ?? 0,
                  LinkName = a._LINK_NAME
               }).ToList(),
               LinkAssociations = DbLoodsmanSession.BO_GetBOLinkBindingRules(db, type, group, concept, Result.List).Select(l => new LinkAssociation
               {
                  LinkId = l._LINK_ID,
                  LinkName = l._LINK_NAME,
                  ChildType = l._CHILD_NAME,
                  IsQuantity = l._IS_QUANTITY,
                  BindingRule = Parse(l._BINDING_RULE),
                  QuantityAttrAssociations = DbLoodsmanSession.BO_GetBOLinkQuantityBindingRules(db, type, group, concept, l._CHILD_NAME, l._LINK_NAME, Result.List)
                     .Select(q => new QuantityAttrAssociation { Name = q._BO_PROPERTY_NAME, Order = q._ORDER, BindingRule = Parse(q._BINDING_RULE) })
                     .ToList()
               }).ToList()
            };
         }).ToList();

      /// <summary>
      /// Shared by both kinds of independent attribute, whose rule rows have the same columns; the
      /// JSON rule is parsed here and is null when empty.
      /// </summary>
      private static IndependentAttrBinding Binding(int id, int order, string group, string concept, string rule) =>
         new() { BindingRuleId = id, Order = order, GroupName = group, ConceptName = concept, BindingRule = Parse(rule) };

      /// <summary> A rule is stored only after it parsed, so only an absent rule gives null here. </summary>
      private static BindingRule Parse(string json) => string.IsNullOrEmpty(json) ? null : BindingRule.FromJson(json);
   }
}
