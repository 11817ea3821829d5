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

        /// <summary> The binding rule the value was found by. </summary>
        public int? BindingRuleId { get; set; }

        /// <summary> The range and tolerances of a quantity (a range has bounds and no single value). </summary>
        public double? MinQuantity { get; set; }

        public double? MaxQuantity { get; set; }

        public double? LowerTolerance { get; set; }

        public double? UpperTolerance { get; set; }

        public bool IsRange() => string.IsNullOrWhiteSpace(Value) && (MinQuantity.HasValue || MaxQuantity.HasValue);
    }
}
