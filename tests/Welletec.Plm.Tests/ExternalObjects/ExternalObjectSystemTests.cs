/*
 * Exercises IExternalObjectsContract as the app server's own service container builds it, against
 * a fixture PostgreSQL database. The constructor seeds a BO server, types Assembly and Part linked
 * by Consists of, a state Released and an attribute Mass. It then opens a service scope, a client
 * session pointing at that database, and an operation context for the contract calls to run in.
 * Tests change and read the configuration only through contract calls, turning the returned tables
 * into DTO rows with ReadToEnumerable. Dispose unwinds in reverse order: context, session, scope,
 * factory.
 */
using Microsoft.Extensions.DependencyInjection;
using Welletec.Plm.AppServer;
using Welletec.Plm.AppServer.Common;
using Welletec.Plm.AppServer.Contracts.ConfigServer;
using Welletec.Plm.AppServer.Service;
using Welletec.Plm.AppServer.WebApi.DTO.ExternalObjects;
using Welletec.Plm.AppServer.WebApi.Extensions;
using Welletec.Plm.Common;
using Welletec.Plm.Tests.AppServerData;
using Welletec.Plm.Tests.AppServerStart;
using Xunit;

namespace Welletec.Plm.Tests.ExternalObjects;

/// <summary>
/// The external objects configuration as the program serves it under IExternalObjectsContract, on a database made
/// from 003's Database scripts with one BO server, two types linked to each other, a state and an attribute.
/// </summary>
public sealed class ExternalObjectSystemTests : IClassFixture<AppServerDatabase>, IDisposable
{
   /// <summary>
   /// Binding rule used throughout. ObjectType is the JSON string "12", which the association model
   /// later reads as the number 12.
   /// </summary>
   private const string RULE = """{"Concept": {"AbsoluteCode": "C1", "Name": "Part", "ObjectType": "12"}, "Affiliation": "Object"}""";
   private readonly AppServerFactory _factory;
   private readonly IServiceScope _scope;
   private readonly IDisposable _operation;
   private readonly ClientSession _session;
   private readonly IExternalObjectsContract _system;

   public ExternalObjectSystemTests(AppServerDatabase database)
   {
      // Every insert has on conflict do nothing, because the constructor runs once per test
      // against the same database and the rows are already there after the first.
      database.Execute("""
         insert into md_bo.servers (name, server_name, client_name, server_version) values ('Catalogue', 'cat.server', 'cat.client', '1.0')
            on conflict do nothing;
         insert into md_types.types (name) values ('Assembly'), ('Part') on conflict do nothing;
         insert into md_types.states (name) values ('Released') on conflict do nothing;
         insert into md_types.link_types (name) values ('Consists of') on conflict do nothing;
         insert into md_types.attributes (name) values ('Mass') on conflict do nothing;
         insert into md_types.type_links (id_parent_type, id_child_type, id_link_type)
            select p.id, c.id, l.id from md_types.types p, md_types.types c, md_types.link_types l
            where p.name = 'Assembly' and c.name = 'Part' and l.name = 'Consists of' on conflict do nothing;
         """);
      // ICodFileManager is replaced by IniCod for this database before the container is built.
      _factory = new AppServerFactory { TestServices = s => s.AddSingleton<ICodFileManager>(new IniCod(database.Name)) };
      _scope = _factory.Services.CreateScope();
      var pg = AppServerDataTests.Pg;
      // A new session name per test instance; host and port come from the shared server, the
      // database name from the fixture.
      _session = new ClientSession("eo-" + Guid.NewGuid().ToString("N")) { Database = new PostgreSqlConnectionInfo(pg.Host, pg.Port, database.Name) };
      // Enter makes this session the ambient operation context for the contract calls, and
      // disposing the result in Dispose leaves it.
      _operation = ServiceOperationContext.Enter(new ServiceOperationContext(_session));
      _system = _scope.ServiceProvider.GetRequiredService<IExternalObjectsContract>();
   }

   public void Dispose()
   {
      _operation.Dispose();
      _session.Reset();
      _scope.Dispose();
      _factory.Dispose();
   }

   [Fact]
   public void Servers_and_integrated_types_are_read_and_the_type_server_follows_the_integration()
   {
      // Exactly one server exists, the seeded Catalogue.
      var server = Assert.Single(_system.GetBOServers().ReadToEnumerable<DtoCVI_GetBOServers>());
      Assert.Equal(("Catalogue", "cat.server"), (server._NAME, server._SERVER_NAME));
      // After this update, version "2.0", options 3 and the connection string "host=cat" belong to
      // Catalogue and show up in GetTypeServer below.
      _system.UpdateBOServer("Catalogue", null, null, null, "2.0", 3, "host=cat");

      _system.IntegrateTypeWithPolynom("Assembly");
      // Sets association type 2 and allows non-BO objects on the integration just made.
      _system.UpdateTypeWithPolynom("Assembly", 2, true);

      Assert.Contains("Assembly", IntegratedTypes());
      // The integration names Catalogue, the only server.
      var integration = Assert.Single(_system.GetIntegrationTypeWithPolynom("Assembly").ReadToEnumerable<DtoBO_GetIntegrationTypeWithPolynom>());
      Assert.Equal(("Catalogue", 2, true), (integration._SERVER, integration._ASSOCIATION_TYPE, integration._ALLOW_NON_BO_OBJECTS));
      var typeServer = Assert.Single(_system.GetTypeServer("Assembly").ReadToEnumerable<DtoMD_GetServerNameForType>());
      Assert.Equal(("cat.server", 3, "host=cat"), (typeServer._SERVER_NAME, typeServer._OPTIONS, typeServer._CONNECTIONSTRING));
      // A name the metadata cache does not know gives a table without data, without asking the database.
      Assert.Null(_system.GetTypeServer("No such type").Value);

      _system.DisableIntegrationTypeWithPolynom("Assembly");
      // Disabling the integration removes Assembly from the integrated types.
      Assert.DoesNotContain("Assembly", IntegratedTypes());
   }

   /// <summary>
   /// Names of all types that currently have an integration.
   /// </summary>
   private IEnumerable<string> IntegratedTypes() =>
      _system.GetBOIntegratedTypes().ReadToEnumerable<DtoBO_GetBOIntegratedTypes>().Select(x => x._TYPE_NAME);

   [Fact]
   public void A_binding_rule_is_saved_read_back_and_exported_from_the_refreshed_cache()
   {
      _system.IntegrateTypeWithPolynom("Part");
      _system.AddBOTypeBindingRule("Part", "Main", "Part", RULE);
      // The same group and concept again: the group is given the first free suffix.
      _system.AddBOTypeBindingRule("Part", "Main", "Part", RULE);
      // State and dependent link attribute rules go to the first group, Main; the state map pairs
      // Released with APPROVED.
      _system.SetBOStateBindingRule("Part", "Main", "Part", RULE);
      _system.AddBOStateAndTypeState("Part", "Main", "Part", "Released", "APPROVED");
      // Mass on the Consists of link from parent Assembly, with editing allowed.
      _system.SetBODependentLinkAttrBindingRule("Part", "Main", "Part", "Assembly", "Consists of", "Mass", true, RULE);

      var rules = _system.GetBOTypeBindingRules("Part").ReadToEnumerable<DtoBO_GetBOTypeBindingRules>().ToList();
      // The second group got the suffix " (1)"; the rule text is stored and returned unchanged.
      Assert.Equal(new[] { "Main", "Main (1)" }, rules.Select(x => x._GROUP_NAME));
      Assert.Equal(RULE, rules[0]._BINDING_RULE);

      // The association model is built from the cache after the changes, so the rules saved above
      // appear parsed into objects.
      var type = _system.GetTypesAssociationsInternal().Single(x => x.Name == "Part");
      Assert.Equal((true, "Catalogue"), (type.IsIntegrated, type.Server));
      var binding = type.TypeBindings[0];
      Assert.Equal(12, binding.BindingRule.Concept.ObjectType);
      Assert.Equal("APPROVED", binding.StateAssociation.StatesMap["Released"]);
      var linkAttr = Assert.Single(binding.DependentLinkAttrAssociations);
      Assert.Equal(("Mass", "Assembly", "Consists of", true), (linkAttr.Name, linkAttr.ParentName, linkAttr.LinkName, linkAttr.AllowEdit));
   }

   [Fact]
   public void A_link_rule_reads_back_with_its_link_name()
   {
      // The Links group is made as a type binding rule before a link rule is set under it.
      _system.AddBOTypeBindingRule("Assembly", "Links", "Assembly", RULE);
      _system.SetBOLinkBindingRule("Assembly", "Links", "Assembly", "Part", "Consists of", RULE);

      var rule = Assert.Single(_system.GetBOLinkAndQuantityBindingRules("Assembly", "Links", "Assembly")
         .ReadToEnumerable<GetBOLinkAndQuantityBindingRulesOutputDto>());
      Assert.Equal(("Part", "Consists of", RULE), (rule.ChildName, rule.LinkName, rule.LinkBindingRule));
   }

   [Fact]
   public void A_classification_rule_updated_under_its_own_names_keeps_its_group()
   {
      // Every quoted "Part" in the rule becomes "Detail", so only the rule text differs.
      var changed = RULE.Replace("\"Part\"", "\"Detail\"");
      _system.AddPolynomClassificationBindingRule("Part", "Kit", "Part", RULE);
      // Old and new group and concept names are the same, so only the rule changes and the group
      // stays Kit.
      _system.UpdatePolynomClassificationBindingRule("Part", "Kit", "Part", "Kit", "Part", changed);

      var rule = Assert.Single(_system.GetPolynomClassificationBindingRules("Part").ReadToEnumerable<DtoBO_GetPolynomClassificationBindingRules>());
      Assert.Equal(("Kit", changed), (rule._GROUP_NAME, rule._BINDING_RULE));
   }

   [Fact]
   public void Rules_are_checked_before_saving_and_retired_methods_name_their_successors()
   {
      // Malformed JSON is refused before saving, with error code 80003 and the rule kind named in
      // brackets in the message.
      var malformed = Assert.Throws<PdmException>(() => _system.SetBOKeyAttrBindingRule("Part", "Main", "Part", "{not json"));
      Assert.Contains("[Ключевой атрибут]", malformed.Message);
      Assert.Equal(80003, malformed.ErrorCode);

      // A blank group (stored as none) that is taken becomes a bare suffix.
      _system.AddPolynomClassificationBindingRule("Assembly", "", "Assembly", RULE);
      // The second rule with a blank group is saved under the bare suffix "(1)".
      _system.AddPolynomClassificationBindingRule("Assembly", "", "Assembly", RULE);
      // The first blank group is stored and read back as null.
      Assert.Equal(new[] { null, "(1)" }, _system.GetPolynomClassificationBindingRules("Assembly")
         .ReadToEnumerable<DtoBO_GetPolynomClassificationBindingRules>().Select(x => x._GROUP_NAME));

      // A retired method throws with code 9008, and its message names GetBOIntegratedTypes.
      var retired = Assert.Throws<PdmException>(() => _system.GetTypesBO());
      Assert.Equal(9008, retired.ErrorCode);
      Assert.Contains(nameof(IExternalObjectsContract.GetBOIntegratedTypes), retired.Message);
   }
}
