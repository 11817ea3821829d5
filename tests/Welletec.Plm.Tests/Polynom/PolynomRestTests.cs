/*
 * Checks over HTTP that a logged-in session on a database with no MDM server configured gets an
 * empty current storage.
 */
using System.Net.Http.Json;
using System.Text.Json;
using Welletec.Plm.Tests.AppServerData;
using Welletec.Plm.Tests.MeasureEffectivity;
using Xunit;

namespace Welletec.Plm.Tests.Polynom;

/// <summary> api/v2/Polynom/current-storage of a database with no MDM server configured (ObjectSearch's PolynomTests: with one). </summary>
public sealed class PolynomRestTests(AppServerDatabase db) : IClassFixture<AppServerDatabase>
{
   private record CurrentStorage(string Storage, string Host, int Port);

   [Fact]
   public async Task Current_storage_is_empty_when_no_mdm_server_is_configured_for_the_database()
   {
      using var factory = ProgramSession.Factory(db);
      var client = await ProgramSession.LoginAsync(db, factory, "polynom-none");

      // Web defaults map the camelCase answer. Null names and port 0 are what an empty storage is
      // expected to read as.
      Assert.Equal(new CurrentStorage(null, null, 0), await client.GetFromJsonAsync<CurrentStorage>("api/v2/Polynom/current-storage", new JsonSerializerOptions(JsonSerializerDefaults.Web)));
   }
}
