/*
 * Exercises the correspondence REST endpoints as one logged-in client. A letter is created, given
 * a recipient and an attachment, listed by folder, sent and then looked for again, so each step's
 * answer depends on the steps before it.
 */
using System.Net.Http.Json;
using System.Text.Json;
using Welletec.Plm.Tests.AppServerData;
using Welletec.Plm.Tests.MeasureEffectivity;
using Xunit;

namespace Welletec.Plm.Tests.Correspondence;

/// <summary> api/v5/Correspondence (WorkFlow/CorrespondenceSystem) of the program after a login. </summary>
public sealed class CorrespondenceRestTests(AppServerDatabase db) : IClassFixture<AppServerDatabase>
{
   /// <summary>
   /// Web defaults bind the camelCase JSON to the records' PascalCase members.
   /// </summary>
   private static readonly JsonSerializerOptions Json = new(JsonSerializerDefaults.Web);

   private record Letter(int LetterId, string Subject, int FolderId, bool HasAttachments);

   private record Recipient(int UserId, string UserLogin, int LetterRecipientType);

   [Fact]
   public async Task A_letter_written_with_a_recipient_and_an_attachment_is_sent_to_the_outgoing_folder()
   {
      using var factory = ProgramSession.Factory(db);
      var client = await ProgramSession.LoginAsync(db, factory, "corr-rest");
      // User 50 must exist in the database before it can be added to the letter as a recipient.
      db.Execute("insert into md_types.users (id, id_actor, name) values (50, 50, 'petrov')");
      const string api = "api/v5/Correspondence/";

      var response = await client.PostAsJsonAsync($"{api}letters", new { topic = "Чертёж", body = "Проверьте", association = 0 });
      // The response body is the failure message, so a rejected letter shows why.
      Assert.True(response.IsSuccessStatusCode, await response.Content.ReadAsStringAsync());
      var id = await response.Content.ReadFromJsonAsync<int>();
      (await client.PostAsync($"{api}letters/{id}/recipients/50", null)).EnsureSuccessStatusCode();
      (await client.PostAsJsonAsync($"{api}letters/{id}/attachments",
         new { url = "", name = "Вал", description = "", attachmentEntityId = 7, attachmentEntityType = 1 })).EnsureSuccessStatusCode();
      // Before sending, the letter sits alone in folder 1, with HasAttachments set by the
      // attachment added above.
      Assert.Equal(new Letter(id, "Чертёж", 1, true), Assert.Single(await client.GetFromJsonAsync<Letter[]>($"{api}letters?letterFolder=1", Json)));
      (await client.PostAsync($"{api}letters/{id}/send", null)).EnsureSuccessStatusCode();

      Assert.Empty(await client.GetFromJsonAsync<Letter[]>($"{api}letters?letterFolder=1", Json));
      // Sending moves it from folder 1 to folder 3 with the same subject and attachment flag.
      Assert.Equal(new Letter(id, "Чертёж", 3, true), Assert.Single(await client.GetFromJsonAsync<Letter[]>($"{api}letters?letterFolder=3", Json)));
      // Recipient type 1 is the value given when user 50 was added.
      Assert.Equal(new Recipient(50, "petrov", 1), Assert.Single(await client.GetFromJsonAsync<Recipient[]>($"{api}letters/{id}/recipients", Json)));
   }
}
