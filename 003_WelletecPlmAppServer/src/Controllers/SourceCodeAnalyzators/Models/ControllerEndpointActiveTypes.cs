namespace Welletec.Plm.AppServer.Controllers.SourceCodeAnalyzators.Models
{
    /// <summary>
    /// Допустимые состояния точек входа в контроллере
    /// </summary>
    public static class ControllerEndpointActiveTypes
    {
        /// <summary>
        /// Метод активный
        /// </summary>
        public const string Active = "Активная";

        /// <summary>
        /// Метод устаревший
        /// </summary>
        public const string Obsolete = "Устаревшая";

        /// <summary>
        /// Метод игнорируется
        /// </summary>
        public const string Ignore = "Игнорируется в Web Api";
    }
}
