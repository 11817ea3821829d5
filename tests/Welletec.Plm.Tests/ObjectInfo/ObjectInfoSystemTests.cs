/*
 * Seeds one database with users, a group, types, versions, links, rights, attribute values, a file
 * and a checkout, then reads it through IObjectInfoContract as users 1, 2 and 3 and asserts on the
 * rows each call returns. ObjectInfoFixture is an xUnit class fixture, so every test of
 * ObjectInfoSystemTests shares the one seeded database; the tests only read, and none depends on
 * another running first. Each contract call goes through Call, which resolves the contract for the
 * given user id. Each result is mapped to typed DTO rows with ReadToEnumerable before it is
 * asserted.
 */
using Microsoft.Extensions.DependencyInjection;
using Welletec.Plm.AppServer.Common;
using Welletec.Plm.AppServer.Contracts;
using Welletec.Plm.AppServer.WebApi.DTO.ObjectInfo;
using Welletec.Plm.AppServer.WebApi.DTO.ObjectInfo.GetInfoAboutLinkOutputDtos;
using Welletec.Plm.AppServer.WebApi.DTO.ObjectInfo.GetInfoAboutVersionOutputDtos;
using Welletec.Plm.AppServer.WebApi.Extensions;
using Welletec.Plm.Tests.WorkflowSystems;
using Xunit;

namespace Welletec.Plm.Tests.ObjectInfo;

/// <summary>
/// An assembly (10) of two parts (11, and 14 that only the designers' role may read) and a drawing (13) of part 11, read
/// through the program's IObjectInfoContract by ivanov (1, rights on 10-13), petrov (2, a designer) and an administrator (3).
/// </summary>
public sealed class ObjectInfoFixture : IDisposable
{
   /// <summary>
   /// Built together with the fixture, so the seed in the constructor runs once for the whole test
   /// class.
   /// </summary>
   public WorkflowSystemsFixture Program { get; } = new();

   /// <summary>
   /// Version 12 is a second version of product Д-1 and the only checked-out one, in project 1 of
   /// user 1. Version 14 has no direct rights: the subject_type 3 rows give group 1, whose one
   /// member is user 2, privilege 1 on 14 and 13. Attribute 2 is marked is_system, and it has
   /// values on both version 10 and link 100.
   /// </summary>
   public ObjectInfoFixture() => Program.Database.Execute("""
      insert into md_types.users (id, name, is_admin) values (1, 'ivanov', 0), (2, 'petrov', 0), (3, 'admin', 1);
      insert into md_types.groups (id, name) values (1, 'Конструкторы');
      insert into md_types.group_users (id_group, id_user) values (1, 2);
      insert into md_types.types (id, name, can_project, is_document) values (1, 'Сборка', 1, 0), (2, 'Деталь', 0, 0), (3, 'Чертёж', 0, 1);
      insert into md_types.states (id, name) values (1, 'В работе');
      insert into md_types.link_types (id, name) values (1, 'Состав'), (2, 'Документация');
      insert into md_types.attributes (id, name, attr_type, is_system) values (1, 'Масса', 2, false), (2, 'Автор', 0, true);
      insert into dt_objects.versions (id, type_name, product, version, state, owner_id) values
         (10, 'Сборка', 'СБ-1', '1', 'В работе', 1), (11, 'Деталь', 'Д-1', '1', 'В работе', 1), (12, 'Деталь', 'Д-1', '2', 'В работе', 1),
         (13, 'Чертёж', 'Ч-1', '1', 'В работе', 1), (14, 'Деталь', 'Д-2', '1', 'В работе', 2);
      insert into dt_objects.links (id, parent_id, child_id, id_link_type, max_quantity) values (100, 10, 11, 1, 2), (101, 11, 13, 2, 1), (102, 10, 14, 1, 1);
      insert into dt_access.version_rights (id_version, subject_type, id_subject, privileges) values
         (10, 0, 1, 2), (11, 0, 1, 2), (12, 0, 1, 2), (13, 0, 1, 2), (14, 3, 1, 1), (13, 3, 1, 1);
      insert into dt_objects.attr_values (id_version, id_attr, value) values (10, 1, '5'), (10, 2, 'ivanov');
      insert into dt_objects.files (id_version, name, path, crc, size) values (13, 'ч1.pdf', 'docs\', 7, 100);
      insert into dt_checkout.projects (id, id_user) values (1, 1);
      insert into dt_checkout.objects (id_version, id_project) values (12, 1);
      insert into dt_objects.link_attr_values (id_link, id_attr, value) values (100, 1, '0.5'), (100, 2, 'ivanov');
      """);

   /// <summary>
   /// Runs the delegate as userId and passes its result through, which is why the test lambdas end
   /// with return 0.
   /// </summary>
   public T Call<T>(int userId, Func<IObjectInfoContract, T> call) =>
      Program.Call(userId, sp => call(sp.GetRequiredService<IObjectInfoContract>()));

   public void Dispose() => Program.Dispose();
}

public sealed class ObjectInfoSystemTests(ObjectInfoFixture fixture) : IClassFixture<ObjectInfoFixture>
{
   [Fact]
   public void AVersionItsAttributesFilesLinksAndTreeAreRead()
   {
      fixture.Call(1, system =>
      {
         // Mode 15 is the version header. AccessLevel 2 is the privileges value of user 1's row on
         // version 10, and HasLink is 1 because 10 is the parent of links 100 and 102.
         var info = Assert.Single(system.GetInfoAboutVersion(null, null, null, 10, 15).ReadToEnumerable<V4_GetInfoAboutVersionMode15OutputDto>());
         Assert.Equal(("Сборка", "СБ-1", "1", "В работе", 2, 1), (info.Type, info.Product, info.Version, info.State, (int)info.AccessLevel, info.HasLink));
         // Mode 3 is found by type, product and version with id 0. It lists both attribute names,
         // the system attribute included; Assert.Equal on sequences also checks that "Автор" comes
         // before "Масса".
         Assert.Equal(new[] { "Автор", "Масса" },
            system.GetInfoAboutVersion("Сборка", "СБ-1", "1", 0, 3).ReadToEnumerable<V4_GetInfoAboutVersionMode3OutputDto>().Select(a => a.Name));
         // Version 10 has values for attributes 1 and 2, yet mode 2 yields one row. That row holds
         // the value of attribute 1, the one not marked is_system.
         Assert.Equal("5", Assert.Single(system.GetInfoAboutVersion(null, null, null, 10, 2).ReadToEnumerable<V3_GetInfoAboutVersionMode2OutputDto>()).Value);
         // Both lists are comma-separated id strings. Only version 10 has a value of attribute 2,
         // so a single row comes back for "10,14".
         Assert.Equal("ivanov", Assert.Single(system.GetAttributesValues2("10,14", "2").ReadToEnumerable<GetAttributesValues2OutputDto>()).Value);
         // Version 13 is not in dt_checkout.objects, so the locked output is empty.
         var file = Assert.Single(system.GetInfoAboutVersion7AsDataTable("Чертёж", "Ч-1", "1", 0, out var locked).ReadToEnumerable<V3_GetInfoAboutVersionMode7OutputDto>(true));
         // The seed's 'docs\' sits in a raw string, so it holds one backslash; the C# literal
         // "docs\\" is the same one-character backslash.
         Assert.Equal(("ч1.pdf", "docs\\", 100L, 7L, 0), (file.Name, file.LocalName, file.Size, file.Crc, file.ReadOnly));
         Assert.Empty(locked);

         // Link 102 to version 14 is left out because user 1 has no right on 14. User 2 gets only
         // 14 from the same call in the next test.
         Assert.Equal(new[] { 11 }, system.GetLinkedFast(10, "Состав", false).ReadToEnumerable<GetLinkedFastOutputDto_V4>().Select(l => l.IdVersion));
         // Link 101 runs from parent 11 to child 13, so with the flag set to true, the lookup from
         // 13 follows the link upward.
         Assert.Equal(new[] { 11 }, system.GetLinkedFast2(13, "Документация", true).ReadToEnumerable<GetLinkedFast2OutputDto_V4>().Select(l => l.VersionId));
         Assert.Equal(new[] { 11 }, system.GetLinkedObjects2(10, "Состав", false, false, false).ReadToEnumerable<GetLinkedObjects2Mode1OutputDto_V4>().Select(l => l.VersionId));
         var link = Assert.Single(system.GetInfoAboutLink(100, 1).ReadToEnumerable<GetInfoAboutLinkMode1OutputDto_V4>());
         // max_quantity 2 of link 100 is read back as the double 2.0.
         Assert.Equal(("Состав", 2.0), (link.LinkTypeName, link.MaxQuantity));
         var ends = Assert.Single(system.GetInfoAboutLinks([100], 2).ReadToEnumerable<GetInfoAboutLinkMode2OutputDto_V4>());
         Assert.Equal((10, "СБ-1", 11, "Д-1"), (ends.ParentId, ends.ParentProduct, ends.ChildId, ends.ChildProduct));
         // Both values of link 100 are listed here, the system attribute 2 included, unlike the
         // version attribute read in mode 2.
         Assert.Equal(2, system.GetLinkAttributes(100).ReadToEnumerable<V4_GetLinkAttributesOutputDto>().Count());
         Assert.Equal("0.5", Assert.Single(system.GetLinkAttributes2(100, 1).ReadToEnumerable<V4_GetLinkAttributes2OutputDto>()).Value);
         // Link type filter "1" keeps only link 100. Link 101 is of type 2, and link 102 leads to
         // version 14, which user 1 cannot see.
         Assert.Equal(new[] { (100, 11) },
            system.GetLinkedObjectsForObjects("10,11", "1", false).ReadToEnumerable<GetLinkedObjectsForObjectsOutputDto_V4>().Select(l => (l.IdLink, l.IdChild)));

         // An empty link-type string lets both link types through. MainId is the parent of each
         // row, and the branch to 14 is missing for lack of rights.
         Assert.Equal(new[] { (10, 11, "Состав"), (11, 13, "Документация") },
            system.GetTree(null, null, null, 10, "", false).ReadToEnumerable<GetTreeOutputDto_V4>().Select(t => (t.MainId, t.VersionId, t.LinkTypeName)));
         // Version 10 is the only seeded version whose type has can_project 1.
         Assert.Equal(new[] { 10 }, system.GetProjectList2(0).ReadToEnumerable<GetProjectList2OutputDto_V4>().Select(p => p.VersionId));
         // An empty version string resolves to 12, the version '2' of Д-1, rather than to 11.
         Assert.Equal((12, 1), (system.GetVersionId("Деталь", "Д-1", ""), (int)system.ExistsObject(null, null, null, 11)));
         return 0;
      });
   }
   [Fact]
   public void AVersionIsSeenWithTheRightsOfTheUserOrHisRolesAndByAnAdministratorInFull()
   {
      fixture.Call(2, system =>
      {
         // User 2 has no right of his own or of his group on version 10, so the header is empty.
         Assert.Empty(system.GetInfoAboutVersion(null, null, null, 10, 15).ReadToEnumerable<V4_GetInfoAboutVersionMode15OutputDto>());
         // Level 1 comes from group 1's privilege on 14, the group that user 2 belongs to.
         Assert.Equal(1, (int)Assert.Single(system.GetInfoAboutVersion(null, null, null, 14, 15).ReadToEnumerable<V4_GetInfoAboutVersionMode15OutputDto>()).AccessLevel);
         // Through the same group right (privilege 1), the file of 13 is read-only for user 2,
         // while it is 0 for user 1 with privilege 2.
         Assert.Equal(1, Assert.Single(system.GetInfoAboutVersion(null, null, null, 13, 7).ReadToEnumerable<V3_GetInfoAboutVersionMode7OutputDto>()).ReadOnly);
         Assert.Equal(new[] { 14 }, system.GetLinkedFast(10, "Состав", false).ReadToEnumerable<GetLinkedFastOutputDto_V4>().Select(l => l.IdVersion));
         Assert.Empty(system.GetProjectList2(1).ReadToEnumerable<GetProjectList2OutputDto_V4>());
         // The name check yields a row even for a version the caller cannot see, with AccessLevel
         // 0.
         Assert.Equal(0, Assert.Single(system.CheckUniqueName("Сборка", "СБ-1").ReadToEnumerable<CheckUniqueNameOutputDto>()).AccessLevel);
         Assert.Equal(new[] { 0, 0 }, system.GetRightsToDeleteVersions([10, 14]).ReadToEnumerable<V4_GetRightsToDeleteVersionsOutputDto>().Select(r => r.AllowDelete));
         return 0;
      });
      fixture.Call(3, system =>
      {
         // The administrator has no rights rows but reads version 12. Its checkout by user 1 shows
         // as Locked 2 here, whereas user 1 reads Locked 1 in mode 15.
         Assert.Equal(2, (int)Assert.Single(system.GetPropObjects("12", 0).ReadToEnumerable<V4_GetPropObjectsOutputDto>()).Locked);
         Assert.Equal(new[] { 1, 1 }, system.GetRightsToDeleteVersions([10, 14]).ReadToEnumerable<V4_GetRightsToDeleteVersionsOutputDto>().Select(r => r.AllowDelete));
         // Both children of 10 appear with level 3 for the administrator (is_admin 1), though
         // neither has a rights row for user 3.
         Assert.Equal(new[] { (11, 3), (14, 3) }, system.GetTree2(10, "1", 0).ReadToEnumerable<GetTree2OutputDto_V4>().Select(t => (t.VersionId, (int)t.AccessLevel)));
         return 0;
      });
   }

   [Fact]
   public void UnknownModesAreRefused()
   {
      fixture.Call(1, system =>
      {
         // Version mode 14 and link mode 3 are not served, and both raise PdmException with error
         // code 209.
         Assert.Equal(209, Assert.Throws<PdmException>(() => system.GetInfoAboutVersion(null, null, null, 10, 14)).ErrorCode);
         Assert.Equal(209, Assert.Throws<PdmException>(() => system.GetInfoAboutLink(100, 3)).ErrorCode);
         // An unknown product gives id 0 rather than an exception.
         Assert.Equal(0, system.GetVersionId("Деталь", "Д-9", ""));
         return 0;
      });
   }
   [Fact]
   public void TheVersionsOfAnObjectOfAnIdListOrOfAGuidAreListed()
   {
      fixture.Call(1, system =>
      {
         Assert.Equal(new[] { 11, 12 }, system.GetVersionList("Деталь", "Д-1").ReadToEnumerable<GetVersionListOutputDto>().Select(v => v.IdVersion));
         Assert.Equal(new[] { 11, 12 }, system.GetVersionList2(2, "Д-1").ReadToEnumerable<GetVersionListOutputDto>().Select(v => v.IdVersion));
         // OwnerUserId is nullable, so a null owner would compare as 0.
         Assert.Equal(new[] { (11, 1), (12, 1) },
            system.GetVersionListByMainId(11).ReadToEnumerable<GetVersionListByMainIdOutputDto>().Select(v => (v.Id, v.OwnerUserId ?? 0)));
         var locked = Assert.Single(system.GetInfoAboutVersion(null, null, null, 12, 15).ReadToEnumerable<V4_GetInfoAboutVersionMode15OutputDto>());
         // LockId 1 is the id of the checkout project that holds version 12.
         Assert.Equal((1, 1), ((int)locked.Locked, locked.LockId));
         // Mode 13 names the user of project 1, the project that holds the checkout of 12.
         Assert.Equal("ivanov", Assert.Single(system.GetInfoAboutVersion(null, null, null, 12, 13).ReadToEnumerable<V3_GetInfoAboutVersionMode13OutputDto>()).Name);
         // Blanks in the id list are tolerated. Version 14 is dropped for user 1, and the rows
         // come back as 10 then 13, not in the input order.
         var found = system.GetPropObjects2("10, 14,13", 0).ReadToEnumerable<V4_GET_GetPropObjects2OutputDto>().ToList();
         Assert.Equal(new[] { 10, 13 }, found.Select(v => v.IdVersion));
         // The GUID is passed upper-cased and still finds version 13.
         Assert.Equal(13, Assert.Single(system.GetInfoAboutVersionByGuid([found[1].Guid.ToUpperInvariant()]).ReadToEnumerable<GetInfoAboutVersionByGuidOutputDto>()).VersionId);
         return 0;
      });
   }

   [Fact]
   public void TheLinksBelowAVersionAndBetweenTwoAreListed()
   {
      fixture.Call(1, system =>
      {
         // Links 100 and 101 are listed below 10, and link 102 is left out because user 1 cannot
         // see version 14.
         Assert.Equal(new[] { (100, 10, 11), (101, 11, 13) },
            system.GetFullTree("10", 0).ReadToEnumerable<V3_GetFullTreeOutputDto>().Select(l => (l.IdLink, l.IdParent, l.IdChild)));
         // Link 100 is found although the child 11 is passed before the parent 10. WhoParent is 1
         // for this order.
         var link = Assert.Single(system.GetLinks(11, 10).ReadToEnumerable<GetLinksOutputDto_V4>());
         Assert.Equal((100, 1), (link.LinkId, link.WhoParent));
         return 0;
      });
   }
}
