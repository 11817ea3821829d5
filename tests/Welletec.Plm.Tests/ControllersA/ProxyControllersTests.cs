using System.Net;
using System.Net.Http.Json;
using System.Text;
using System.Text.Json;
using Microsoft.Extensions.Configuration;
using Microsoft.Extensions.DependencyInjection;
using Welletec.Plm.AppServer.WebApi.Controllers.C3DService;
using Welletec.Plm.AppServer.WebApi.Utilities;
using Welletec.Plm.Tests.AppServerStart;
using Welletec.Plm.Tests.LoadTracker;
using Xunit;

namespace Welletec.Plm.Tests.ControllersA;

/// <summary>
/// The calls the program passes on to outside services (WRPC, the C3D geometry service), as they reach those
/// services' stand-ins.
/// </summary>
public sealed class ProxyControllersTests : ProgramsTest
{
   [Fact]
   public async Task Wrpc_PassesTheRequestOnUnderWrpcAndAnswersWhatTheServiceAnswers()
   {
      var port = FreePort();
      StartStandIn("stubs/Wrpc", "Wrpc.dll", port);
      var settings = new ConfigurationBuilder()
         .AddInMemoryCollection(new Dictionary<string, string> { [UriBuilderFactory.WRPC_URL_KEY] = $"http://127.0.0.1:{port}" })
         .Build();
      using var factory = new AppServerFactory { TestServices = s => s.AddSingleton(new UriBuilderFactory(settings)) };

      var response = await factory.CreateClient().PostAsync("/Wrpc/viewer/open?doc=7",
         new StringContent("{\"a\":1}", Encoding.UTF8, "application/json"));

      var answer = await response.Content.ReadFromJsonAsync<JsonElement>();
      Assert.Equal(HttpStatusCode.OK, response.StatusCode);
      Assert.Equal("POST", answer.GetProperty("method").GetString());
      Assert.Equal("viewer/open", answer.GetProperty("path").GetString());
      Assert.Equal("{\"a\":1}", answer.GetProperty("body").GetString());
   }

   [Fact]
   public async Task C3DService_ModelsAddedToAWorkspaceGiveTheirEmbodiments()
   {
      var port = FreePort();
      StartStandIn("stubs/C3dService", "C3dService.dll", port);
      using var factory = new AppServerFactory
      {
         TestServices = s => s.AddHttpClient<C3DClient>(c => c.BaseAddress = new Uri($"http://127.0.0.1:{port}/"))
      };
      var client = factory.CreateClient();
      // The embodiment id is new for each run, so the id read back can only come from this test's
      // request.
      var embodiment = Guid.NewGuid();

      var added = await client.PostAsJsonAsync($"/api/v3/C3DService/sessions/workspaces/{Guid.NewGuid()}/models",
         new { models = new[] { "store/part.c3d" }, models_ext = new[] { new { url = "store/part.c3d", embodiment_uuid = embodiment } } });
      // The embodiments are looked up by store and by the same model path that was added.
      var embodiments = await client.GetFromJsonAsync<JsonElement>("/api/v3/C3DService/cache/models/embodiments?store=main&path=store/part.c3d");

      Assert.Equal(HttpStatusCode.OK, added.StatusCode);
      Assert.Equal(embodiment, embodiments.GetProperty("embodiments")[0].GetProperty("embodiment_uuid").GetGuid());
   }
}
