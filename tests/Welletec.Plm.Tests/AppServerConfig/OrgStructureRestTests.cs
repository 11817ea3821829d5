/*
 * Starts the program on the test database, logs in, and drives the org-structure routes of API
 * versions 1 to 3 over HTTP. It registers a unit, posts, users and a role, links them, and reads
 * the lists back to check what each link changed. Each register call answers with the new item's
 * id, and later routes take that id in their path.
 */
using System.Net.Http.Json;
using System.Text.Json;
using Welletec.Plm.Tests.AppServerData;
using Welletec.Plm.Tests.MeasureEffectivity;
using Xunit;

namespace Welletec.Plm.Tests.AppServerConfig;

/// <summary> api/OrgStructure, api/v2-3/OrgStructure (ConfigOrgStructureControllerV1-V3 on ConfigServer's OrgStructureSystem) after a login. </summary>
public sealed class OrgStructureRestTests(AppServerDatabase db) : IClassFixture<AppServerDatabase>
{
   /// <summary>
   /// Web defaults read the camel-case JSON properties into the records' Pascal-case members
   /// without regard to case.
   /// </summary>
   private static readonly JsonSerializerOptions Json = new(JsonSerializerDefaults.Web);

   private record User(int Id, string Login, Guid? Guid);

   private record Role(string Name, bool IsDeputyRole);

   [Fact]
   public async Task A_registered_post_is_filled_with_a_registered_user_who_is_listed_with_a_guid()
   {
      using var factory = ProgramSession.Factory(db);
      var client = await ProgramSession.LoginAsync(db, factory, "org-rest");
      // Posts the item, fails the test on a non-success status, and reads the new id from the
      // body.
      async Task<int> Register(string route, object item)
      {
         var response = await client.PostAsJsonAsync(route, item);
         response.EnsureSuccessStatusCode();
         return await response.Content.ReadFromJsonAsync<int>();
      }

      var unit = await Register("api/v2/OrgStructure/units/register", new { name = "Конструкторский отдел" });
      var post = await Register("api/v2/OrgStructure/posts/register", new { name = "Главный конструктор", unitId = unit, isManager = true, canHaveDeputies = true });
      var user = await Register("api/v2/OrgStructure/users/register", new { login = "petrov", fullName = "Петров П. П." });

      var users = await client.GetFromJsonAsync<User[]>("api/OrgStructure/users", Json);
      // The user was registered with no guid in the request, yet it is listed with one.
      Assert.NotNull(Assert.Single(users, u => u.Id == user).Guid);
      (await client.PostAsync($"api/v2/OrgStructure/users/{user}/posts/{post}/assign", null)).EnsureSuccessStatusCode();
      // Once assigned, the post lists exactly this user with its login.
      var member = Assert.Single(await client.GetFromJsonAsync<User[]>($"api/v3/OrgStructure/posts/{post}/users", Json));
      Assert.Equal((user, "petrov"), (member.Id, member.Login));

      // The holder of the deputy post takes the post's role as a deputy's, until the deputy post is cancelled.
      var deputyPost = await Register("api/v2/OrgStructure/posts/register", new { name = "Заместитель главного конструктора", unitId = unit });
      var deputy = await Register("api/v2/OrgStructure/users/register", new { login = "sidorov", fullName = "Сидоров С. С." });
      var role = await Register("api/OrgStructure/roles/register", new { name = "Конструктор" });
      (await client.PostAsync($"api/v2/OrgStructure/users/{deputy}/posts/{deputyPost}/assign", null)).EnsureSuccessStatusCode();
      (await client.PostAsync($"api/v2/OrgStructure/posts/{post}/roles/{role}/assign", null)).EnsureSuccessStatusCode();
      (await client.PostAsync($"api/v2/OrgStructure/posts/{post}/deputy-posts/{deputyPost}/assign", null)).EnsureSuccessStatusCode();
      // The deputy post holds no role of its own, so the role reaches the deputy only through the
      // deputy-post link, with IsDeputyRole true.
      Assert.Equal([new Role("Конструктор", true)], await client.GetFromJsonAsync<Role[]>($"api/OrgStructure/users/{deputy}/roles", Json));
      (await client.DeleteAsync($"api/v2/OrgStructure/posts/{post}/deputy-posts/{deputyPost}/cancel")).EnsureSuccessStatusCode();
      // Cancelling the link takes the borrowed role away and leaves the deputy with no roles.
      Assert.Empty(await client.GetFromJsonAsync<Role[]>($"api/OrgStructure/users/{deputy}/roles", Json));
   }
}
