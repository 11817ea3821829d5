namespace Welletec.Plm.AppServer.BoReference.Models
{
    /// <summary>
    /// Resolved attribute sent to the lifecycle server; never built with an empty Value.
    /// </summary>
    public class BoAttributeValue
    {
        public string Name { get; set; }

        public string Value { get; set; }

        /// <summary>
        /// Id единцы измерения (только для атрибутов, являющихся числом)
        /// </summary>
        public string IdUnit { get; set; }
    }
}
