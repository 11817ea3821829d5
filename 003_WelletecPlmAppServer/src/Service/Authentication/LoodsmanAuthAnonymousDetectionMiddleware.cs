using Welletec.Plm.AppServer.WebApi.Attributes;

namespace Welletec.Plm.AppServer.Service.Authentication;

/// <summary>
/// Middleware-компонент, который определяет метод, имеющий атрибут [LoodsmanAuthAnonymous].
/// Если такой атрибут деректива есть, то к текущему запросу добавляется свойство
/// в качестве items в контексте.
/// </summary>
public sealed class LoodsmanAuthAnonymousDetectionMiddleware {

  /// <summary>
  /// Ключ, который добавляется в Items класса HttpContext,
  /// чтобы получить к нему доступ из обработчика авторизации LoodsmanAuthenticationHandler.
  /// В нем содержится флаг анонимного доступа.
  /// </summary>
  public const string LOODSMAN_AUTH_ANONYMOUS_ITEM_KEY = "LoodsmanAuthAnonymous";

  private readonly RequestDelegate _next;

  public LoodsmanAuthAnonymousDetectionMiddleware(RequestDelegate next) {
    _next = next;
  }

  public async Task InvokeAsync(HttpContext context) {
    // The endpoint is set by routing, so this must run after routing and before authentication
    // reads the flag; otherwise it is null.
    var endpoint = context.GetEndpoint();

    if (endpoint != null) {
      var loodsmanAuthAnonymousAttribute =
                  endpoint.Metadata.GetMetadata<LoodsmanAuthAnonymousAttribute>();

      // Only true is ever stored; a missing key means no anonymous access.
      if (loodsmanAuthAnonymousAttribute != null) {
        context.Items[LOODSMAN_AUTH_ANONYMOUS_ITEM_KEY] = true;
      }
    }
    await _next.Invoke(context);
  }

}
