namespace Welletec.Plm.AppServer.BoReference.Models
{
    /// <summary>
    /// Link class to fetch, with an optional quantity expression and link attributes.
    /// </summary>
    public class BoLinkSource
    {
        public string ChildType { get; set; }

        public string TypeLinkName { get; set; }

        /// <summary>
        /// Код класса объекта системы ОП
        /// </summary>
        public string LinkBoCode { get; set; }

        /// <summary>
        /// Выражение количества
        /// </summary>
        public string QuantityBoCode { get; set; }

        /// <summary>
        /// атрибуты связи
        /// </summary>
        public BoAttributeSource[] LinkAttributes { get; set; }
    }
}
