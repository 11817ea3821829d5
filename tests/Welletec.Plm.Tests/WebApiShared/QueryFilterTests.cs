/*
 * Checks that a JSON query filter selects the expected rows of a fixed in-memory table. The filter
 * is deserialized by its "$type" discriminator and turned into an expression tree by the filter
 * expression builder. Apply compiles that predicate over Row and returns the names of the matching
 * rows in table order, so each expected array follows the order of Rows. Property names in the
 * JSON resolve regardless of case, and an unknown one throws.
 */
using System.Linq.Expressions;
using System.Text.Json;
using Welletec.Plm.AppServer.WebApi.QueryFilters.Abstractions;
using Welletec.Plm.AppServer.WebApi.QueryFilters.Builders;
using Welletec.Plm.AppServer.WebApi.QueryFilters.Filters;
using Welletec.Plm.AppServer.WebApi.QueryFilters.Helpers;
using Welletec.Plm.AppServer.WebApi.QueryFilters.Providers;
using Welletec.Plm.AppServer.WebApi.QueryFilters.Visitors;
using Xunit;

namespace Welletec.Plm.Tests.WebApiShared;

public class QueryFilterTests
{
   public enum Kind { Draft, Active, Closed }

   public record Row(string Name, int Amount, double Weight, DateTime Created, Kind State, List<string> Tags);

   /// <summary>
   /// Four rows chosen so that each filter below keeps a distinct subset: amounts 5, 15, 17, 25,
   /// weights with fractions, one row per month, and tag lists of one, two, none and one item.
   /// </summary>
   private static readonly Row[] Rows =
   [
      new("alpha", 5, 1.5, new DateTime(2024, 1, 10), Kind.Draft, ["x"]),
      new("Beta", 15, 2.5, new DateTime(2024, 2, 10), Kind.Active, ["y", "z"]),
      new("gamma", 17, 3.5, new DateTime(2024, 3, 10), Kind.Active, []),
      new("delta", 25, 4.5, new DateTime(2024, 4, 10), Kind.Closed, ["z"]),
   ];

   /// <summary>
   /// A new builder per call, with its own configuration store shared by the property resolver, the
   /// transformer provider and the visitor; the visitor turns each filter node into an expression.
   /// </summary>
   private static IFilterExpressionBuilder Builder()
   {
      var store = new FilterConfigurationStore();
      var types = new TypeHelper();
      var expressions = new ExpressionHelper(types);
      var visitor = new FilterExpressionVisitor(new PropertyFilterExpressionBuilder(types, expressions),
         new FilterWithValueExpressionBuilder(expressions), new PropertyResolver(store),
         new TransformerAndValidatorProvider(store), types, store);
      return new FilterExpressionBuilder(visitor);
   }

   private static string[] Apply(string json)
   {
      var filter = JsonSerializer.Deserialize<QueryFilter>(json, new JsonSerializerOptions(JsonSerializerDefaults.Web));
      Expression<Func<Row, bool>> predicate = Builder().BuildExpression<Row>(filter);
      return Rows.Where(predicate.Compile()).Select(r => r.Name).ToArray();
   }

   [Fact]
   public void FilterFromJsonSelectsTheMatchingRows()
   {
      // amount > 10 and amount < 20 and not amount = 15, as the Swagger example of the process filter
      Assert.Equal(["gamma"], Apply("""
         {"$type":"property","name":"amount","filter":{"$type":"and","filters":[
            {"$type":"int","value":10,"operator":4},{"$type":"int","value":20,"operator":2},
            {"$type":"not","filter":{"$type":"int","value":15,"operator":0}}]}}
         """));
      // strings compare without case; enums by name; or; dates; a tag of the collection
      Assert.Equal(["Beta", "delta"], Apply("""
         {"$type":"or","filters":[
            {"$type":"property","name":"Name","filter":{"$type":"string","value":"BET","operator":3}},
            {"$type":"property","name":"state","filter":{"$type":"enum","value":"Closed","operator":0}}]}
         """));
      Assert.Equal(["gamma", "delta"], Apply("""
         {"$type":"property","name":"created","filter":{"$type":"datetime","value":"2024-03-01T00:00:00","operator":3}}
         """));
      // On a list property a value filter keeps a row when any of its tags matches: Beta holds z
      // among y and z, and delta holds only z.
      Assert.Equal(["Beta", "delta"], Apply("""
         {"$type":"property","name":"tags","filter":{"$type":"string","value":"z","operator":0}}
         """));
      // The empty filter keeps only rows whose list has no items, here gamma alone.
      Assert.Equal(["gamma"], Apply("""{"$type":"property","name":"tags","filter":{"$type":"empty"}}"""));
   }

   [Fact]
   public void IntFilterOnDoublePropertyKeepsTheFraction()
   {
      // The int value 2 is compared with the double weight without truncating it: Beta's 2.5
      // passes as greater than 2, whereas 2.5 cut to 2 would not.
      Assert.Equal(["Beta", "gamma", "delta"], Apply("""
         {"$type":"property","name":"weight","filter":{"$type":"int","value":2,"operator":4}}
         """));
   }

   [Fact]
   public void UnknownPropertyIsRefused()
   {
      var error = Assert.Throws<ArgumentException>(() => Apply("""
         {"$type":"property","name":"price","filter":{"$type":"int","value":1,"operator":0}}
         """));
      // The message names the property that could not be resolved.
      Assert.Contains("price", error.Message);
   }
}
