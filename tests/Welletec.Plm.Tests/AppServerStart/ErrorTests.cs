/*
 * Checks that exceptions thrown inside a controller come back as problem details. Each detail's
 * type is the status name, and it carries pdmErrorCode only for errors that have a PDM code. Each
 * case builds its own factory and adds ThrowingController to the program's controllers through
 * TestServices, so the throwing route exists only in these hosts. The controller turns the route
 * segment into one exception per case.
 */
using System.Net;
using System.Net.Http.Json;
using System.Text.Json;
using Microsoft.AspNetCore.Mvc;
using Microsoft.Extensions.DependencyInjection;
using Welletec.Plm.AppServer.Common;
using Welletec.Plm.DbAccess;
using Welletec.Plm.DbAccess.DbExceptions;
using Xunit;

namespace Welletec.Plm.Tests.AppServerStart;

/// <summary>
/// Exceptions thrown inside the program come back from /error (ErrorControllerV1) as problem details.
/// </summary>
public sealed class ErrorTests
{
   /// <summary>
   /// A PdmException keeps its own code 100300 and maps to 401. The two database exceptions map to
   /// 500 with codes 100000 and 100300. Any other exception maps to 500 with no code at all.
   /// </summary>
   [Theory]
   [InlineData("pdm", HttpStatusCode.Unauthorized, 100300)]
   [InlineData("db-invocation", HttpStatusCode.InternalServerError, 100000)]
   [InlineData("db-not-connected", HttpStatusCode.InternalServerError, 100300)]
   [InlineData("other", HttpStatusCode.InternalServerError, null)]
   public async Task Exception_ComesBackAsProblemDetails(string kind, HttpStatusCode status, int? pdmErrorCode)
   {
      // A factory per case, disposed when the test ends, because the added application part
      // changes the program's set of controllers.
      using var factory = new AppServerFactory
      {
         TestServices = s => s.AddControllers().AddApplicationPart(typeof(ThrowingController).Assembly)
      };

      var response = await factory.CreateClient().GetAsync($"/throw/{kind}");
      var details = await response.Content.ReadFromJsonAsync<JsonElement>();

      Assert.Equal(status, response.StatusCode);
      Assert.Equal(status.ToString(), details.GetProperty("type").GetString());
      // A missing property is turned into null so the last case can assert that no code is
      // present.
      Assert.Equal(pdmErrorCode, details.TryGetProperty("pdmErrorCode", out var code) ? code.GetInt32() : null);
   }
}

/// <summary>Throws the exception the test names, inside the program's pipeline.</summary>
[ApiController, Route("throw")]
public sealed class ThrowingController : ControllerBase
{
   /// <summary>
   /// The switch expression is thrown directly, so the action never returns, and any unlisted kind
   /// falls through to a plain InvalidOperationException.
   /// </summary>
   [HttpGet("{kind}")]
   public IActionResult Throw(string kind) => throw kind switch
   {
      "pdm" => new PdmException(100300, "Сессия не найдена"),
      "db-invocation" => new PostgresDbInvocationException(new InvalidOperationException("Ошибка запроса")),
      "db-not-connected" => new DbNotConnectedException(),
      _ => new InvalidOperationException("Ошибка")
   };
}
