/*
 * Tests the effectivity contract in process rather than over HTTP. Call resolves
 * IEffectivityContract from the service provider the fixture hands it for a given user id, so user
 * ids decide ownership and visibility. Each test seeds rows with SQL, builds an effectivity type
 * through EffType, then drives add, set, get and delete calls and reads the result sets into
 * output DTOs with ReadToEnumerable. Delegates return 0 only because Call needs a result. All
 * tests share one database fixture, so their ids and names differ.
 */
using Microsoft.Extensions.DependencyInjection;
using Welletec.Plm.AppServer.Contracts;
using Welletec.Plm.AppServer.WebApi.DTO.Effectivity;
using Welletec.Plm.AppServer.WebApi.Extensions;
using Welletec.Plm.Tests.WorkflowSystems;
using Xunit;

namespace Welletec.Plm.Tests.Effectivity;

/// <summary>
/// The rules EffectivitySystem keeps: shared effectivities, attribute checks, link effectivities, access by state, and the
/// effectivity rules (owners, components in order, scope and parameters).
/// </summary>
public sealed class EffectivitySystemTests(WorkflowSystemsFixture fixture) : IClassFixture<WorkflowSystemsFixture>
{
   /// <summary>
   /// The user id and a delegate over the provider go to the fixture's Call, whose result is passed
   /// through unchanged.
   /// </summary>
   private T Call<T>(int userId, Func<IEffectivityContract, T> call) =>
      fixture.Call(userId, sp => call(sp.GetRequiredService<IEffectivityContract>()));

   /// <summary> An effectivity type "Lot" with the attribute "Lot number"; its id. </summary>
   private int EffType(string name)
   {
      fixture.Database.Execute($"insert into md_types.attributes (name, attr_type) values ('{name} number', 0) on conflict do nothing;" +
         $"insert into md_effectivity.eff_types (name) values ('{name}');" +
         $"insert into md_effectivity.eff_type_attrs select t.id, a.id from md_effectivity.eff_types t, md_types.attributes a where t.name = '{name}' and a.name = '{name} number'");
      return Call(1, s => s.GetEffs().ReadToEnumerable<GetEffsOutputDto>().Single(e => e.EffName == name).EffId);
   }

   [Fact]
   public void A_shared_effectivity_lists_its_versions_with_their_access_and_goes_with_its_last_version()
   {
      fixture.Database.Execute("insert into md_types.users (id, id_actor, name) values (1, 1, 'ivanov') on conflict do nothing;" +
         "insert into dt_objects.versions (id, type_name, product, version) values (601, 'Part', 'B-1', '1'), (602, 'Part', 'B-1', '2');" +
         "insert into dt_access.version_rights values (601, 0, 1, 2), (602, 0, 1, 1)");
      var type = EffType("Lot");
      Call(1, s =>
      {
         var eff = s.AddVersionEff(601, type);
         // Adding another version to an effectivity returns the same effectivity id rather than a
         // new one.
         Assert.Equal(eff, s.AddVersionToEff(602, eff));
         Assert.Equal(new[] { (601, "1", 2), (602, "2", 1) },
            s.GetEffVersions(eff).ReadToEnumerable<GetEffVersionsOutputDto>().Select(v => (v.VersionId, v.Version, v.AccessLevel)));

         // Removing the effectivity from one version leaves it on the other, 602.
         s.DelVersionEff(601, eff);
         Assert.Empty(s.GetVersionEff(601).ReadToEnumerable<GetVersionEffOutputDto>());
         Assert.Equal(eff, Assert.Single(s.GetVersionEff(602).ReadToEnumerable<GetVersionEffOutputDto>()).EffId);
         s.DelVersionEff(602, eff);
         // Once its last version is removed the effectivity lists no versions, and adding a
         // version to it again throws.
         Assert.Empty(s.GetEffVersions(eff).ReadToEnumerable<GetEffVersionsOutputDto>());
         Assert.ThrowsAny<Exception>(() => s.AddVersionToEff(601, eff));
         return 0;
      });
   }

   [Fact]
   public void Only_the_attributes_of_the_effectivity_type_take_values_and_a_deleted_value_is_gone()
   {
      fixture.Database.Execute("insert into dt_objects.versions (id, type_name, product, version) values (611, 'Part', 'C-1', '1');" +
         "insert into md_types.attributes (name) values ('Mass')");
      var type = EffType("Batch");
      Call(1, s =>
      {
         Assert.Equal(["Batch number"], s.GetEffTypeAttributes(type).ReadToEnumerable<GetEffTypeAttributesOutputDto>().Select(a => a.AttrName));
         var eff = s.AddVersionEff(611, type);
         // A value for an attribute outside the effectivity type throws.
         Assert.ThrowsAny<Exception>(() => s.SetVersionEffAttrValue(eff, "Mass", "5"));
         s.SetVersionEffAttrValue(eff, "Batch number", "7");
         // A second value for the same attribute replaces the first, so one row with "8" remains.
         s.SetVersionEffAttrValue(eff, "Batch number", "8");
         Assert.Equal("8", Assert.Single(s.GetVersionEffAttrValues(611).ReadToEnumerable<GetVersionEffAttrValuesOutputDto>()).AttrValue);
         s.DelVersionEffAttrValue(eff, "Batch number");
         Assert.Empty(s.GetVersionEffAttrValues(611).ReadToEnumerable<GetVersionEffAttrValuesOutputDto>());
         return 0;
      });
   }

   [Fact]
   public void A_link_effectivity_is_seen_from_its_version_only_and_not_among_the_versions_effectivities()
   {
      fixture.Database.Execute("insert into dt_objects.versions (id, type_name, product, version) values (621, 'Assembly', 'D-1', '1'), (622, 'Part', 'D-2', '1');" +
         "insert into dt_objects.links (id, parent_id, child_id) values (6201, 621, 622)");
      var type = EffType("Serie");
      Call(1, s =>
      {
         // The effectivity belongs to link 6201 as seen from version 621, its parent.
         var eff = s.AddLinkEffectivity(6201, type, 621);
         s.SetLinkEffectivityAttributeValue(eff, "Serie number", "3");
         s.SetLinkEffectivityFinalProduct(eff, 621);
         var row = Assert.Single(s.GetLinkVersionEffectivities(6201, 621).ReadToEnumerable<GetLinkVersionEffectivitiesOutputDto>());
         Assert.Equal((eff, 621), (row.EffId, row.FinalProductId));
         Assert.Equal("3", Assert.Single(s.GetLinkEffectivityAttributeValues(6201, 621).ReadToEnumerable<GetLinkEffectivityAttributeValuesOutputDto>()).AttrValue);
         // Read for the child version 622 the link shows nothing, since the effectivity was added
         // for 621.
         Assert.Empty(s.GetLinkVersionEffectivities(6201, 622).ReadToEnumerable<GetLinkVersionEffectivitiesOutputDto>());
         // Link effectivities stay out of the version's own effectivities and values.
         Assert.Empty(s.GetVersionEff(621).ReadToEnumerable<GetVersionEffOutputDto>());
         Assert.Empty(s.GetVersionEffAttrValues(621).ReadToEnumerable<GetVersionEffAttrValuesOutputDto>());

         s.DeleteLinkEffectivity(eff);
         Assert.Empty(s.GetLinkVersionEffectivities(6201, 621).ReadToEnumerable<GetLinkVersionEffectivitiesOutputDto>());
         return 0;
      });
   }

   [Fact]
   public void The_access_to_the_effectivity_types_of_a_type_in_a_state_is_the_users_roles_highest()
   {
      // User 3 belongs to both groups 631 and 632. Type 632 is made a child of 631.
      fixture.Database.Execute("insert into md_types.users (id, id_actor, name) values (3, 3, 'sidorov') on conflict do nothing;" +
         "insert into md_types.types (id, name) values (631, 'Kit'), (632, 'Tool kit');" +
         "update md_types.types set id_parent = 631 where id = 632;" +
         "insert into md_types.states (id, name) values (631, 'Released');" +
         "insert into md_types.groups (id, name) values (631, 'Planners'), (632, 'Buyers');" +
         "insert into md_types.group_users values (631, 3), (632, 3)");
      var type = EffType("Week");
      var other = EffType("Plant");
      // "Week" is bound to the parent type 631 and "Plant" to the child 632. The two access rows
      // give "Week" levels 1 and 2 in state 631, one row per group.
      fixture.Database.Execute($"insert into md_effectivity.type_eff_types (id_type, id_eff_type) values (631, {type}), (632, {other});" +
         $"insert into md_effectivity.type_state_access values (631, 631, {type}, 631, 1), (631, 631, {type}, 632, 2)");
      // Asked for the child type, both effectivity types show. "Week" gets 2, the higher of its
      // two rows, and "Plant", which has no access row, gets 0.
      Assert.Equal(new[] { ("Plant", 0), ("Week", 2) }, Call(3, s =>
         s.GetTypeStateEffAccess(632, 631).ReadToEnumerable<GetTypeStateEffAccessOutputDto>().Select(a => (a.EffName, a.Access)).ToArray()));
   }

   /// <summary>
   /// Each rule becomes a tuple of name, SingleVersion and IsOwn, for comparison as seen by the
   /// calling user.
   /// </summary>
   private static (string, int, int)[] Rules(IEffectivityContract s) =>
      s.GetEffRules().ReadToEnumerable<GetEffRulesOutputDto>().Select(r => (r.Name, r.SingleVersion, r.IsOwn)).ToArray();

   [Fact]
   public void An_own_rule_is_seen_by_its_owner_only_until_it_is_made_common()
   {
      var rule = Call(11, s => s.NewEffRule("Serial", 0));
      Call(11, s => { s.RenameEffRule(rule, "Serial 2"); s.SetEffRuleSingleVersion(rule, 2); return 0; });
      Assert.Equal(new[] { ("Serial 2", 2, 1) }, Call(11, Rules));
      // While the rule is user 11's own, user 12 sees no rules at all.
      Assert.Empty(Call(12, Rules));

      Call(11, s => { s.MakeEffRuleCommon(rule); return 0; });
      // Once made common the rule reaches user 12 with IsOwn 0.
      Assert.Equal(new[] { ("Serial 2", 2, 0) }, Call(12, Rules));
      Call(12, s => { s.MakeEffRuleOwn(rule); return 0; });
      // User 12 taking the rule as own hides it from user 11, its creator.
      Assert.Empty(Call(11, Rules));
      Call(12, s => { s.DelEffRule(rule); return 0; });
      Assert.Empty(Call(12, Rules));
   }

   [Fact]
   public void Components_keep_their_order_when_one_moves_or_is_deleted()
   {
      Call(1, s =>
      {
         var rule = s.NewEffRule("Order", 0);
         var (a, b, c) = (s.AddRuleComponent(rule), s.AddRuleComponent(rule), s.AddRuleComponent(rule));
         // Components get positions 1, 2 and 3 as added. Moving c to 1 returns 1.
         Assert.Equal(1, s.SetRuleComponentPosition(c, 1));
         // Position 9 is past the three components, and the call returns 3, the last place.
         Assert.Equal(3, s.SetRuleComponentPosition(a, 9));
         Assert.Equal(new[] { c, b, a }, s.GetRuleComponents(rule).ReadToEnumerable<GetRuleComponentsOutputDto>().Select(x => x.Id));
         s.DelRuleComponent(c);
         s.SetRuleComponentExactStructure(b, true);
         s.SetRuleComponentTypeDocScope(b, 2);
         // Deleting c closes its gap, so b moves to 1 and a to 2. Only b has the exact-structure
         // flag and document scope 2.
         Assert.Equal(new[] { (b, 1, 1, 2), (a, 2, 0, 0) }, s.GetRuleComponents(rule).ReadToEnumerable<GetRuleComponentsOutputDto>()
            .Select(x => (x.Id, x.Position, x.ExactStructure, x.TypeDocumentScope)));
         return 0;
      });
   }

   [Fact]
   public void A_components_scope_is_replaced_and_its_parameters_share_the_rules_quick_change_flag()
   {
      fixture.Database.Execute("insert into md_types.types (id, name, is_document) values (701, 'Drawing', 1), (702, 'Part', 0);" +
         "insert into md_types.attributes (name, attr_type) values ('Serial from', 1)");
      Call(1, s =>
      {
         var rule = s.NewEffRule("Params", 0);
         var (first, second) = (s.AddRuleComponent(rule), s.AddRuleComponent(rule));
         s.SetRuleComponentScope(first, [701, 702]);
         // A second scope call replaces the first, leaving only type 701.
         s.SetRuleComponentScope(first, [701]);
         Assert.Equal(new[] { ("Drawing", 1) }, s.GetRuleComponentScope(first).ReadToEnumerable<GetRuleComponentScopeOutputDto>().Select(t => (t.TypeName, t.IsDocument)));

         s.SetRuleComponentParamValue(first, 1, "Serial from", "10", false, true);
         s.SetRuleComponentParam(second, 1, "Serial from", null, true, false);
         s.SetRuleComponentParam(second, 0, "State", null, false, true);
         var param = Assert.Single(s.GetRuleComponentParams(first).ReadToEnumerable<GetRuleComponentParamsOutputDto>());
         Assert.Equal(("10", 1, 0, 1, false), (param.ParamValue, param.ValueType, param.IsAnyValue, param.IsQuickChange, param.IsNoValue));
         // On the second component, "Serial from" reports IsQuickChange 1, matching the flag it
         // carries on the first component, while "State" reports 0. Both report no value or any
         // value.
         Assert.Equal(new[] { (0, "State", 0, true), (1, "Serial from", 1, true) }, s.GetRuleComponentParams(second)
            .ReadToEnumerable<GetRuleComponentParamsOutputDto>().Select(p => (p.ParamType, p.ParamName, p.IsQuickChange, p.IsNoValue || p.IsAnyValue == 1)));

         s.UpdateRuleParam(rule, 0, "State", true, 1, "Released");
         s.DelRuleComponentParamValue(first, 1, "Serial from");
         s.DelRuleComponentParamValue(second, 1, "Serial from");
         // With "Serial from" deleted from both components, only "State" is left among the rule's
         // parameters, now quick with the default "Released" of type 1.
         var ruleParam = Assert.Single(s.GetRuleParams(rule).ReadToEnumerable<GetRuleParamsOutputDto>());
         Assert.Equal(("State", true, 1, "Released"), (ruleParam.ParamName, ruleParam.IsQuickChange, ruleParam.DefaultValueType, ruleParam.DefaultValue));
         return 0;
      });
   }

   [Fact]
   public void A_fixed_context_is_its_owners_until_published_and_a_copy_keeps_its_quick_parameters_until_cleared()
   {
      fixture.Database.Execute("insert into md_types.users (id, id_actor, name, fullname) values (21, 21, 'orlov', 'Orlov O.') on conflict do nothing;" +
         "insert into md_types.attributes (name, attr_type) values ('Lot from', 1)");
      // The last argument, 802, comes back as the context's EndVersionId.
      var context = Call(21, s => s.SetTempFixedContext(801, 0, 802));
      // Another user does not see an unpublished context.
      Assert.Empty(Call(22, s => s.GetVersionFixedContexts(801).ReadToEnumerable<GetVersionFixedContextsOutputDto>()));
      Call(21, s =>
      {
         s.SetFixedContextRuleQuickParamValue(context, 1, "Lot from", "5", false);
         s.PublishFixedContext(context, "Lot 5");
         s.CopyFixedContext(context);
         return 0;
      });
      // User 22 sees only the published context, not the owner's unpublished copy.
      var contexts = Call(22, s => s.GetVersionFixedContexts(801).ReadToEnumerable<GetVersionFixedContextsOutputDto>().ToList());
      var published = Assert.Single(contexts);
      Assert.Equal(("Lot 5", 1, "orlov", 802), (published.ContextName, published.IsPublished, published.OwnerName, published.EndVersionId));
      Call(21, s =>
      {
         // The owner sees both. The copy is the unpublished one, and it carries the quick value
         // "5" from the original.
         var copy = s.GetVersionFixedContexts(801).ReadToEnumerable<GetVersionFixedContextsOutputDto>().Single(x => x.IsPublished == 0).ContextId;
         var param = Assert.Single(s.GetFixedContexRuleQuickParamValues(copy).ReadToEnumerable<GetFixedContextRuleQuickParamValuesOutputDto>());
         Assert.Equal(("Lot from", "5", 1), (param.ParamName, param.ParamValue, param.ValueType));
         // Clearing removes the copy's quick parameter values.
         s.ClearFixedContext(copy);
         Assert.Empty(s.GetFixedContexRuleQuickParamValues(copy).ReadToEnumerable<GetFixedContextRuleQuickParamValuesOutputDto>());
         s.DeleteFixedContext(context);
         // Deleting the original leaves the copy as the version's only context.
         Assert.Equal(copy, Assert.Single(s.GetVersionFixedContexts(801).ReadToEnumerable<GetVersionFixedContextsOutputDto>()).ContextId);
         return 0;
      });
   }
}
