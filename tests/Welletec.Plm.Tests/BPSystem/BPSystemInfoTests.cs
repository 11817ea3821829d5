/*
 * Seeds two users, a document type, a version and a route that one user owns and the other locks,
 * then checks, as user 1, that GetInfoAboutRoute joins them into one row.
 */
using Microsoft.Extensions.DependencyInjection;
using Welletec.Plm.AppServer.WebApi.DTO.WorkFlow.Routes;
using Welletec.Plm.AppServer.WebApi.Extensions;
using Welletec.Plm.Tests.WorkflowSystems;
using Xunit;
using BP = Welletec.Plm.AppServer.WorkFlow.BPSystem;

namespace Welletec.Plm.Tests.BPSystem;

/// <summary> What BPSystem tells of processes. </summary>
public sealed class BPSystemInfoTests(WorkflowSystemsFixture fixture) : IClassFixture<WorkflowSystemsFixture>
{
   [Fact]
   public void InfoAboutRouteGivesOwnerLockerAndObject()
   {
      fixture.Database.Execute("""
         insert into md_types.users (id, id_actor, name, fullname) values (1, 1, 'ivanov', 'Иванов'), (2, 2, 'petrov', 'Петров');
         insert into md_types.types (name, is_document) values ('Деталь', 1);
         insert into dt_objects.versions (id, type_name, product, version, state) values (5, 'Деталь', 'Вал', '1', 'В работе');
         insert into dt_wf.routes (id, name, id_owner, pdm_id, basename, wf_state, locked_by, id_baseproc, task)
            values (10, 'Согласование', 1, 5, 'main', 2, 2, 3, 'Согласовать');
         """);
      var route = fixture.Call(1, sp => sp.GetRequiredService<BP>().GetInfoAboutRoute(10)
         .ReadToEnumerable<GetInfoAboutRouteOutputDto>().Single());

      // TypicalRouteId comes from the route's id_baseproc column, and the owner's login and full
      // name come from the users table.
      Assert.Equal(("Согласование", "ivanov", "Иванов", 3, "Согласовать"), (route.Name, route.OwnerLogin, route.OwnerFullName, route.TypicalRouteId, route.TaskText));
      // A lock held by another user shows as IsLocked together with that user's login.
      Assert.Equal((true, "petrov"), (route.IsLocked, route.UserLoginWhoLocked));
      // The object fields describe version 5, the route's pdm_id, with the document flag taken
      // from its type.
      Assert.Equal(("Деталь", "Вал", "1", "В работе", true), (route.ObjectType, route.ObjectName, route.ObjectVersion, route.ObjectState, route.ObjectIsDocument));
   }
}
