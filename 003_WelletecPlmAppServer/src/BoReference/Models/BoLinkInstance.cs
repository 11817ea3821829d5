namespace Welletec.Plm.AppServer.BoReference.Models
{
    /// <summary>
    /// One linked object. Quantities already include tolerances; without a quantity expression,
    /// both are 1.
    /// </summary>
    public class BoLinkInstance
    {
        public string LinkCode { get; set; }
        
        public string LoodsmanTypeLinkName { get; set; }
        
        public string LinkedObjectBoLocation { get; set; }

        public string LinkedObjectLoodsmanTypeName { get; set; }

        /// <summary>
        /// Id единцы измерения
        /// </summary>
        public string IdUnit { get; set; }

        /// <summary>
        /// Минимальное количество
        /// </summary>
        public double MinQuantity { get; set; }

        /// <summary>
        /// Максимальное количество
        /// </summary>
        public double MaxQuantity { get; set; }

        /// <summary>
        /// Атрибуты связи
        /// </summary>
        public BoAttributeValue[] Attributes { get; set; }
    }
}
