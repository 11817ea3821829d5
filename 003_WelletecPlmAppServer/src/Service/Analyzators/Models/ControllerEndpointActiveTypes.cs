namespace Welletec.Plm.AppServer.Service.Analyzators.Models
{

    /// <summary>
    /// Типы пицок <see cref="ControllerEndpointInfo"/>
    /// </summary>
    public static class ControllerEndpointActiveTypes
    {
        /// <summary>
        /// Активная ссылка которую можно вызыват
        /// </summary>
        public const string Active = "Активная";

    /// <summary>
    /// Ссылка устарела, она будет удалена в будущих версиях продукта
    /// </summary>
    public const string Obsolete = "Устаревшая";

    /// <summary>
    /// Ссылка на WebApi ни разу не была размечена атрибутом <see cref="IgnoreWebApiEndPointAttribute"/>
    /// </summary>
    public const string Ignore = "Игнорируется в Web Api";
}
}
