/*
 * Checks that the configuration's sequence API and the numerator API work on the same rows, in a
 * session logged in through ProgramSession. The first test creates and updates a sequence, draws
 * numbers through the numerator API, resets the sequence and drops it. The second test creates two
 * numerators with a maximum of 2 and draws past that limit. Both tests use the shared fixture
 * database, so they see each other's rows.
 */
using System.Net.Http.Json;
using System.Text.Json;
using Welletec.Plm.Tests.AppServerData;
using Welletec.Plm.Tests.MeasureEffectivity;
using Xunit;

namespace Welletec.Plm.Tests.ContractsA;

/// <summary> api/Sequence (ConfigServer/SequenceSystem) and api/Numerator (NumeratorSystem) of the program after a login, on the same sequences. </summary>
public sealed class SequenceAndNumeratorTests(AppServerDatabase db) : IClassFixture<AppServerDatabase>
{
   private static readonly JsonSerializerOptions Json = new(JsonSerializerDefaults.Web);

   private record Sequence(int Id, string Name, string Pattern, long CurrentValue, int Increment, long MinValue, long? MaxValue, int Cycled);

   /// <summary>
   /// This is the row shape of get-sequences-by-name, which is narrower than the configuration's
   /// Sequence record.
   /// </summary>
   private record ByName(int Id, string Format, long CurrentValue, int Increment);

   [Fact]
   public async Task A_sequence_is_made_in_the_configuration_and_numbers_are_drawn_from_it_until_reset()
   {
      using var factory = ProgramSession.Factory(db);
      var client = await ProgramSession.LoginAsync(db, factory, "ca-seq");

      // The sequence is created with increment 5 and then updated to increment 10. The draws below
      // show that the updated increment is the one used.
      var id = await (await client.PostAsJsonAsync("api/Sequence/ins-sequence",
         new { name = "Drawings", format = "DR-{0}", increment = 5, minValue = 10, maxValue = 100, isCycled = 0 })).Content.ReadFromJsonAsync<int>();
      (await client.PostAsJsonAsync("api/Sequence/update-sequence",
         new { id, name = "Drawings", format = "D-{0}", increment = 10, minValue = 10, maxValue = 100, isCycled = 0 })).EnsureSuccessStatusCode();

      // The first draw starts from minValue and adds the increment: 10 + 10 = 20. The next draw
      // gives 30.
      Assert.Equal(20, await client.GetFromJsonAsync<int>($"api/Numerator/get-next-numerator-value?id={id}"));
      Assert.Equal(30, await client.GetFromJsonAsync<int>($"api/Numerator/get-next-numerator-value?id={id}"));
      var byName = Assert.Single(await client.GetFromJsonAsync<ByName[]>("api/Numerator/get-sequences-by-name?name=Drawings", Json));
      // CurrentValue holds the last value drawn, 30, and the updated format is kept.
      Assert.Equal((id, "D-{0}", 30L, 10), (byName.Id, byName.Format, byName.CurrentValue, byName.Increment));

      (await client.PostAsJsonAsync("api/Sequence/reset-sequence", new { id })).EnsureSuccessStatusCode();
      // A reset puts the current value back to minValue, 10, and keeps the name and the maximum.
      var sequence = Assert.Single(await client.GetFromJsonAsync<Sequence[]>($"api/Sequence/get-sequences?vaNumeratorId={id}", Json));
      Assert.Equal(("Drawings", 10L, 100L), (sequence.Name, sequence.CurrentValue, sequence.MaxValue));

      (await client.PostAsJsonAsync("api/Sequence/drop-sequence", new { id })).EnsureSuccessStatusCode();
      Assert.Empty(await client.GetFromJsonAsync<Sequence[]>("api/Sequence/get-sequences", Json));
   }

   [Fact]
   public async Task Past_its_maximum_a_cycled_numerator_starts_again_and_an_uncycled_one_gives_0()
   {
      using var factory = ProgramSession.Factory(db);
      var client = await ProgramSession.LoginAsync(db, factory, "ca-num");
      // create-numerator takes step, patterns and a boolean isCycled, where ins-sequence takes
      // increment, format and an integer isCycled.
      var cycled = await (await client.PostAsJsonAsync("api/Numerator/create-numerator",
         new { name = "Cycled", patterns = "", step = 1, minValue = 1, maxValue = 2, isCycled = true })).Content.ReadFromJsonAsync<int>();
      var once = await (await client.PostAsJsonAsync("api/Numerator/create-numerator",
         new { name = "Once", patterns = "", step = 1, minValue = 1, maxValue = 2, isCycled = false })).Content.ReadFromJsonAsync<int>();

      async Task<int> Next(int id) => await client.GetFromJsonAsync<int>($"api/Numerator/get-next-numerator-value?id={id}");
      // With min 1, max 2 and step 1, the first draw is 1 + 1 = 2. The next draw would pass 2, so
      // the cycled numerator starts again at 1, then gives 2.
      Assert.Equal(new[] { 2, 1, 2 }, new[] { await Next(cycled), await Next(cycled), await Next(cycled) });
      // The uncycled numerator gives 2, then 0 once the next value would pass its maximum.
      Assert.Equal(new[] { 2, 0 }, new[] { await Next(once), await Next(once) });
   }
}
