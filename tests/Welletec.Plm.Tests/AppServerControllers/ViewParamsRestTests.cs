/*
 * Each test builds its own program instance over the fixture database and logs a client in under
 * its own session name through ProgramSession. One test creates a layout with v3 and renames it
 * with v4. Another sends eight requests of one session at once. The third leaves a SignalR long
 * poll pending while another call of the same session must still answer.
 */
using System.Net;
using System.Net.Http.Json;
using System.Text.Json;
using Welletec.Plm.Tests.AppServerData;
using Welletec.Plm.Tests.MeasureEffectivity;
using Xunit;

namespace Welletec.Plm.Tests.AppServerControllers;

/// <summary> The view parameters' layouts asked of the program in a logged-in session. </summary>
public sealed class ViewParamsRestTests(AppServerDatabase db) : IClassFixture<AppServerDatabase>
{
   [Fact]
   public async Task Version4_ListsAndRenamesLayouts()
   {
      using var factory = ProgramSession.Factory(db);
      var client = await ProgramSession.LoginAsync(db, factory, "view-params-v4");
      (await client.PostAsJsonAsync("api/v3/ViewParams/new-view-params", new { name = "layout", body = new { } })).EnsureSuccessStatusCode();

      Assert.Contains("layout", await Names(client));
      (await client.PostAsJsonAsync("api/v4/ViewParams/rename-view-params", new { name = "layout", newName = "renamed" })).EnsureSuccessStatusCode();
      // Equal rather than Contains: after the rename the list holds only the new name, so the old
      // one is gone and no copy was made.
      Assert.Equal(["renamed"], await Names(client));
   }

   [Fact]
   public async Task OneSessionsRequestsSentAtOnce_AllAnswer()
   {
      using var factory = ProgramSession.Factory(db);
      var client = await ProgramSession.LoginAsync(db, factory, "view-params-parallel");

      // Even indices ask for the view parameters and odd ones for the type list, so two endpoints
      // interleave within one session.
      var responses = await Task.WhenAll(Enumerable.Range(0, 8).Select(i =>
         client.GetAsync(i % 2 == 0 ? "api/v3/ViewParams/get-all-view-params" : "api/MetaData/get-type-list")));

      Assert.All(responses, r => Assert.Equal(HttpStatusCode.OK, r.StatusCode));
   }

   [Fact]
   public async Task ASessionsHubLongPollHeldOpen_LetsItsCallsAnswer()
   {
      using var factory = ProgramSession.Factory(db);
      var client = await ProgramSession.LoginAsync(db, factory, "view-params-hub");
      var negotiation = await client.PostAsync("hubs/interactive-scripts/negotiate?negotiateVersion=1", null);
      // Negotiation returns the connection token used as the id of the long-polling transport. The
      // URL built from it serves the first poll, the JSON protocol handshake ended by the record
      // separator character, and the next poll.
      var hub = "hubs/interactive-scripts?id=" + JsonDocument.Parse(await negotiation.Content.ReadAsStringAsync()).RootElement.GetProperty("connectionToken").GetString();
      (await client.GetAsync(hub)).EnsureSuccessStatusCode();
      (await client.PostAsync(hub, new StringContent("{\"protocol\":\"json\",\"version\":1}\u001e"))).EnsureSuccessStatusCode();
      (await client.GetAsync(hub)).EnsureSuccessStatusCode();

      // This poll has nothing to return and stays open. The call below must answer within 20
      // seconds, and the poll must still be pending when it does.
      var poll = client.GetAsync(hub);
      var call = await client.GetAsync("api/Auth/current-user").WaitAsync(TimeSpan.FromSeconds(20));

      Assert.Equal((HttpStatusCode.OK, false), (call.StatusCode, poll.IsCompleted));
      // Deleting the connection ends the held poll.
      await client.DeleteAsync(hub);
   }

   /// <summary>
   /// Reads the v4 list and keeps each item's name property.
   /// </summary>
   private static async Task<string[]> Names(HttpClient client) =>
      (await client.GetFromJsonAsync<JsonElement[]>("api/v4/ViewParams/get-all-view-params")).Select(x => x.GetProperty("name").GetString()).ToArray();
}
