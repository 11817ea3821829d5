using Microsoft.Extensions.DependencyInjection;
using Welletec.Plm.AppServer.Contracts.WorkFlow;
using Welletec.Plm.AppServer.WebApi.DTO.WorkFlow.OrgStructure;
using Welletec.Plm.AppServer.WebApi.Extensions;
using Xunit;

namespace Welletec.Plm.Tests.WorkflowSystems;

/// <summary> The workflow's org structure (IOrgStructureContract of the program) built and read through its methods. </summary>
public sealed class OrgStructureSystemTests(WorkflowSystemsFixture fixture) : IClassFixture<WorkflowSystemsFixture>
{
   /// <summary> A head unit "Конструкторский отдел" with the post "Главный конструктор" (code ГК) held by ivanov (user 1). </summary>
   private (int Unit, int Post) Build(IOrgStructureContract system)
   {
      fixture.Database.Execute("insert into md_types.users (id, id_actor, name, fullname) values (1, 1, 'ivanov', 'Иванов И. И.'), (2, 2, 'petrov', 'Петров П. П.') on conflict do nothing");
      object unit = null, post = null;
      system.InsUpdDepartment("Конструкторский отдел", 0, ref unit);
      system.InsUpdRole("Главный конструктор", "", (int)unit, ref post);
      fixture.Database.Execute($"update md_types.org_units set code = 'ГК' where id = {post}");
      system.AddRoleMember(1, (int)post, null, null);
      return ((int)unit, (int)post);
   }

   [Fact]
   public void RoleTreeHoldsTheUnitsPostsAndTheirMembers()
   {
      var (ids, all, own) = fixture.Call(1, sp =>
      {
         var system = sp.GetRequiredService<IOrgStructureContract>();
         var ids = Build(system);
         return (ids, system.GetRoleTree(2 | 4).ReadToEnumerable<GetRoleTreeOutputDto>().ToList(),
            system.GetRoleTree(1).ReadToEnumerable<GetRoleTreeOutputDto>().ToList());
      });

      var rows = all.Where(r => r.Id == ids.Unit && r.Type == 3 || r.Id == ids.Post || r.Username == "ivanov").ToList();
      Assert.Equal(new[] { (0, "Конструкторский отдел", 3, ""), (ids.Unit, "Главный конструктор", 1, "ГК"), (ids.Post, "ivanov", 0, (string)null) },
         rows.Select(r => (r.Parent, r.Name, r.Type, r.Code)));
      // Without bits 2 and 4 the posts are not rows: the member hangs under the post's unit.
      Assert.Equal(ids.Unit, Assert.Single(own, r => r.Type == 0).Parent);
      Assert.DoesNotContain(own, r => r.Type == 1);
   }

   [Fact]
   public void UnitsKeepWhatAnUpdateDoesNotNameAndTheAddressBookAndRoleInfoFollowTheirModes()
   {
      fixture.Call(2, sp =>
      {
         var system = sp.GetRequiredService<IOrgStructureContract>();
         var (unit, post) = Build(system);
         system.SetUnitProperties(unit, "+7 000", "https://kb", "");
         object unitId = unit;
         system.InsUpdDepartment("КБ", 0, ref unitId);
         var department = Assert.Single(system.GetUnitProperties(unit, 0).ReadToEnumerable<GetUnitPropertiesMode0OutputDto>());
         Assert.Equal(("КБ", "+7 000", (int?)null), (department.Name, department.Phone, department.Parent));
         Assert.Equal("Главный конструктор", Assert.Single(system.GetUnitProperties(post, 1).ReadToEnumerable<GetUnitPropertiesMode1OutputDto>()).Name);
         Assert.Throws<Welletec.Plm.AppServer.WorkFlow.NotSupportedModeException>(() => system.GetUnitProperties(unit, 3));

         // Mode 2 reads the parent as a post and lists its members; mode 1 lists what is under the unit.
         Assert.Equal("ivanov", Assert.Single(system.GetAddressBookTree(post, 2, -1).ReadToEnumerable<GetAddressBookTreeMode1OutputDto>()).Name);
         Assert.Equal(post, Assert.Single(system.GetAddressBookTree(unit, 1, -1).ReadToEnumerable<GetAddressBookTreeMode1OutputDto>()).Id);

         // The role info covers the users asked for only.
         Assert.Empty(system.GetUsersRoleInfo([2]).ReadToEnumerable<GetUsersRoleInfoOutputDto>());
         Assert.Equal(post, Assert.Single(system.GetUsersRoleInfo([1, 2]).ReadToEnumerable<GetUsersRoleInfoOutputDto>(), r => r.PostId == post).PostId);
         return 0;
      });
   }
}
