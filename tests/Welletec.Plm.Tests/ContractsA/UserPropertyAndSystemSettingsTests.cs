/*
 * Checks two stores of binary values over REST, in sessions logged in through ProgramSession.
 * Per-user properties are set as JSON, read back, deleted, and then answer with no content. System
 * settings are uploaded as multipart forms, listed with their size, refused on a duplicate name,
 * replaced or renamed, read back by name, and deleted.
 */
using System.Net;
using System.Net.Http.Json;
using System.Text.Json;
using Welletec.Plm.Tests.AppServerData;
using Welletec.Plm.Tests.MeasureEffectivity;
using Xunit;

namespace Welletec.Plm.Tests.ContractsA;

/// <summary> api/UserProperty (UserPropertySystem) and api/v5/SystemSettings (SystemSettingsSystem) of the program after a login. </summary>
public sealed class UserPropertyAndSystemSettingsTests(AppServerDatabase db) : IClassFixture<AppServerDatabase>
{
   private static readonly JsonSerializerOptions Json = new(JsonSerializerDefaults.Web);

   private record Setting(int Id, string Name, long FileSize);

   [Fact]
   public async Task A_user_property_is_stored_read_back_and_deleted()
   {
      using var factory = ProgramSession.Factory(db);
      var client = await ProgramSession.LoginAsync(db, factory, "ca-prop");

      (await client.PostAsJsonAsync("api/UserProperty/set-user-property", new { attrName = "Favorites", propertyValue = new byte[] { 1, 2, 3 } })).EnsureSuccessStatusCode();
      Assert.Equal(new byte[] { 1, 2, 3 }, await client.GetFromJsonAsync<byte[]>("api/UserProperty/get-user-property?name=Favorites"));

      (await client.DeleteAsync("api/UserProperty/del-user-property?name=Favorites")).EnsureSuccessStatusCode();
      // Reading a deleted property answers 204 NoContent, not 404.
      Assert.Equal(HttpStatusCode.NoContent, (await client.GetAsync("api/UserProperty/get-user-property?name=Favorites")).StatusCode);
   }

   [Fact]
   public async Task A_system_setting_is_created_listed_replaced_under_a_new_name_and_deleted()
   {
      using var factory = ProgramSession.Factory(db);
      var client = await ProgramSession.LoginAsync(db, factory, "ca-settings");
      const string api = "api/v5/SystemSettings";

      // The form sends the name and value as separate parts. The listed FileSize of 4 is the
      // length of the four bytes sent.
      var id = await (await client.PostAsync(api, Form("Layout", [7, 8, 9, 10]))).Content.ReadFromJsonAsync<int>();
      var setting = Assert.Single(await client.GetFromJsonAsync<Setting[]>(api, Json));
      Assert.Equal((id, "Layout", 4L), (setting.Id, setting.Name, setting.FileSize));
      // A second setting with an existing name is refused with 409 Conflict.
      Assert.Equal(HttpStatusCode.Conflict, (await client.PostAsync(api, Form("Layout", [1]))).StatusCode);

      // PUT uses the fields NewName and NewValue, and it replaces both the name and the value.
      var replaced = new MultipartFormDataContent { { new StringContent("Layout 2"), "NewName" }, { new ByteArrayContent([5, 6]), "NewValue", "value.bin" } };
      (await client.PutAsync($"{api}/{id}", replaced)).EnsureSuccessStatusCode();
      // The value is fetched by the setting's new name. HttpClient escapes the space in the URL.
      Assert.Equal(new byte[] { 5, 6 }, await client.GetByteArrayAsync($"{api}/Layout 2/value"));

      (await client.DeleteAsync($"{api}/{id}")).EnsureSuccessStatusCode();
      Assert.Empty(await client.GetFromJsonAsync<Setting[]>(api, Json));
   }

   [Fact]
   public async Task A_renamed_system_setting_keeps_its_value()
   {
      using var factory = ProgramSession.Factory(db);
      var client = await ProgramSession.LoginAsync(db, factory, "ca-rename");
      const string api = "api/v5/SystemSettings";

      var id = await (await client.PostAsync(api, Form("ImportConfig", [3, 4]))).Content.ReadFromJsonAsync<int>();
      (await client.PatchAsJsonAsync($"{api}/{id}", new { newName = "ImportConfig2" })).EnsureSuccessStatusCode();

      Assert.Equal("ImportConfig2", (await client.GetFromJsonAsync<Setting>($"{api}/{id}", Json)).Name);
      Assert.Equal(new byte[] { 3, 4 }, await client.GetByteArrayAsync($"{api}/ImportConfig2/value"));
      (await client.DeleteAsync($"{api}/{id}")).EnsureSuccessStatusCode();
   }

   /// <summary>
   /// The part for the value has a file name, so it is sent as a file upload.
   /// </summary>
   private static MultipartFormDataContent Form(string name, byte[] value) =>
      new() { { new StringContent(name), "Name" }, { new ByteArrayContent(value), "Value", "value.bin" } };
}
