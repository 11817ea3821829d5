namespace Welletec.Plm.AppServer.BoReference.Models
{
    /// <summary>
    /// источник данных внешнего объекта
    /// </summary>
    public class BoObjectSource
    {
        /// <summary>
        /// Looked up by ClassId ignoring case; each class id must occur at most once.
        /// </summary>
        public BoClassSource[] Classes { get; set; }
    }
}
