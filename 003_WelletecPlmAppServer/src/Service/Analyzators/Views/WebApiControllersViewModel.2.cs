using Welletec.Plm.AppServer.Service.Analyzators.Models;
using Welletec.Plm.AppServer.WebApi.Attributes;

using JetBrains.Annotations;

namespace Welletec.Plm.AppServer.Service.Analyzators.Views
{
    /// <summary>
    ///     Модель для отображения контроллеров веб-апи
    /// </summary>
    public class WebApiControllersViewModel
    {
        /// <summary>
        ///     Контроллеры
        /// </summary>
        public List<WebApiController> Controllers { get; }

        /// <summary>
        ///     Поддерживаемые версии апи
        /// </summary>
        public IReadOnlyList<SwaggerApiVersion> ApiVersions { get; }

        /// <summary>
        ///     Конструктор
        /// </summary>
        /// <param name="controllers">WebApi-контроллеры</param>
        public WebApiControllersViewModel([CanBeNull] IEnumerable<WebApiController> controllers)
        {
            // A null input yields an empty list, so the view can iterate without null checks.
            Controllers = controllers?.ToList() ?? [];
            // Every supported version is offered, whatever versions the controllers declare.
            ApiVersions = SwaggerApiVersion.All;
        }
    }
}
