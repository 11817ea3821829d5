/*
 * Seeds products of several types, signs in through the program and reads the key-attribute
 * counter for various type lists, masks and orders, including a mask that nothing matches.
 */
using System.Net;
using System.Net.Http.Json;
using Welletec.Plm.Tests.AppServerData;
using Welletec.Plm.Tests.MeasureEffectivity;
using Xunit;

namespace Welletec.Plm.Tests.BoReference;

/// <summary> api/v4/Internal of the program (MainSystem/InternalSystem): the current counter of a key attribute mask. </summary>
public sealed class InternalSystemTests(AppServerDatabase db) : IClassFixture<AppServerDatabase>
{
   [Fact]
   public async Task The_counter_of_a_mask_is_the_highest_among_the_products_of_the_types_that_read_as_the_mask()
   {
      // Each extra row falls outside some query: a Документ type never asked for, a letter inside
      // the number, a product without the .01 tail.
      db.Execute("""
         insert into dt_objects.versions (type_name, product, version) values
            ('Деталь', 'ДТ-0007.01', '1'), ('Сборка', 'ДТ-0012.01', '1'), ('Деталь', 'ДТ-12а.01', '1'),
            ('Документ', 'ДТ-0099.01', '1'), ('Деталь', 'ДТ-0003', '1')
         """);
      using var factory = ProgramSession.Factory(db);
      var client = await ProgramSession.LoginAsync(db, factory, "internal-1");
      Task<HttpResponseMessage> Counter(string query) => client.GetAsync("api/v4/Internal/objects/key-attribute-counter?" + query);

      // ДТ-0007.01 and ДТ-0012.01 match; ДТ-12а.01 has no plain number and ДТ-0099.01 is a
      // Документ, so 12 wins.
      Assert.Equal(12, await client.GetFromJsonAsync<int>(
         "api/v4/Internal/objects/key-attribute-counter?typeNames=Деталь&typeNames=Сборка&keyAttrMask=ДТ-{Counter}.01"));
      // Counted downwards the current counter is the lowest; the mask's text after {Counter} must end the product.
      Assert.Equal("7", await (await Counter("typeNames=Деталь&typeNames=Сборка&keyAttrMask=ДТ-{Counter}.01&orderAsc=false")).Content.ReadAsStringAsync());
      // Only ДТ-0003 ends right after its digits, so 3 is read with its leading zeros dropped.
      Assert.Equal("3", await (await Counter("typeNames=Деталь&keyAttrMask=ДТ-{Counter}")).Content.ReadAsStringAsync());
      // No Сборка product starts with СБ-, so there is no counter and the answer is 404.
      Assert.Equal(HttpStatusCode.NotFound, (await Counter("typeNames=Сборка&keyAttrMask=СБ-{Counter}")).StatusCode);
   }
}
