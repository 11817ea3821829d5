/*
 * Builds filter predicates with the program's own IFilterExpressionBuilder, taken from the
 * factory's service provider, and runs them in memory over small FilterProcessModel lists. A
 * filter arrives as JSON with a $type discriminator and is deserialized into QueryFilter. It is
 * then turned into an expression tree and compiled, so each test checks which process ids survive.
 */
using System.Globalization;
using System.Linq.Expressions;
using System.Text.Json;
using Microsoft.Extensions.DependencyInjection;
using Welletec.Plm.AppServer.WebApi.Controllers.Routes.Models;
using Welletec.Plm.AppServer.WebApi.DTO.WorkFlow.Routes;
using Welletec.Plm.AppServer.WebApi.QueryFilters.Abstractions;
using Welletec.Plm.AppServer.WebApi.QueryFilters.Filters;
using Welletec.Plm.Tests.AppServerStart;
using Xunit;

namespace Welletec.Plm.Tests.ControllersB;

/// <summary>
/// The process filter as the program configures it: the process list's own names, and attribute
/// values (text) compared as numbers only where they read as numbers.
/// </summary>
public sealed class WorkflowFilterTests : IClassFixture<AppServerFactory>
{
   private readonly IFilterExpressionBuilder _builder;

   public WorkflowFilterTests(AppServerFactory factory) => _builder = factory.Services.GetRequiredService<IFilterExpressionBuilder>();

   /// <summary>
   /// Attribute values are plain strings, one DTO per value, which is what the filter has to read
   /// as numbers or dates.
   /// </summary>
   private static FilterProcessModel Process(int id, int owner, params string[] values) => new()
   {
      Id = id, OwnerId = owner, Attributes = values.Select(v => new GetBProcAttrValuesOutputDto { Value = v }).ToList()
   };

   private int[] Apply(string json)
   {
      // Web defaults make the camelCase keys bind to QueryFilter's members.
      var filter = JsonSerializer.Deserialize<QueryFilter>(json, new JsonSerializerOptions(JsonSerializerDefaults.Web));
      Expression<Func<FilterProcessModel, bool>> predicate = _builder.BuildExpression<FilterProcessModel>(filter);
      return new[] { Process(1, 7, "12", "text"), Process(2, 8, "3"), Process(3, 7, "abc") }
         .Where(predicate.Compile()).Select(p => p.Id).ToArray();
   }

   [Fact]
   public void Processes_AreFilteredByInitiator_AndByNumericAttributeValues()
   {
      // The initiator name filters on OwnerId: value 7 keeps processes 1 and 3, whose owner is 7,
      // and drops process 2 with owner 8.
      Assert.Equal([1, 3], Apply("""{"$type":"property","name":"initiator","filter":{"$type":"int","value":7,"operator":0}}"""));
      // With operator 4 and value 5 only process 1 stays: its "12" passes and process 2's "3" does
      // not, while "text" and "abc" are passed over without throwing.
      Assert.Equal([1], Apply("""{"$type":"property","name":"attributesValues","filter":{"$type":"int","value":5,"operator":4}}"""));
   }

   [Fact]
   public void Processes_AreFilteredByDateAttributeValues_ReadDayFirst_WhateverTheCulture()
   {
      var culture = CultureInfo.CurrentCulture;
      // Under en-US a month-first parse of "13.02.2024" would fail, so a match here shows the
      // values are read day first.
      CultureInfo.CurrentCulture = CultureInfo.GetCultureInfo("en-US");
      try
      {
         var filter = JsonSerializer.Deserialize<QueryFilter>("""{"$type":"property","name":"attributesValues","filter":{"$type":"datetime","value":"2024-02-10T00:00:00","operator":3}}""", new JsonSerializerOptions(JsonSerializerDefaults.Web));
         var predicate = _builder.BuildExpression<FilterProcessModel>(filter).Compile();
         // Against 10 February 2024 with operator 3, "13.02.2024" matches and "05.02.2024" does
         // not.
         Assert.Equal([1], new[] { Process(1, 7, "13.02.2024"), Process(2, 7, "05.02.2024") }.Where(predicate).Select(p => p.Id));
      }
      finally
      {
         // CurrentCulture flows with the execution context, so restoring it keeps later code on
         // the original culture.
         CultureInfo.CurrentCulture = culture;
      }
   }
}
