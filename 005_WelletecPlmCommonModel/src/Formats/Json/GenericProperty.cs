/*
 * Describes the JSON form of a text attribute: a required string value, an optional measurement of
 * quantity and unit, and the mandatory and readOnly flags, which are written only when true, so a
 * missing flag reads back as false.
 */
using System.Text.Json.Serialization;

namespace Welletec.Plm.CommonModel.Formats.Json
{
    public class GenericProperty: Property
    {
        /// <summary>
        /// Value for attribute
        /// </summary>
        [JsonPropertyName("value")]
        [JsonPropertyOrder(0)]
        [JsonRequired]
        [JsonIgnore(Condition = JsonIgnoreCondition.Never)]
        public new string Value { get; set; }

        /// <summary>
        /// Left out of the output when null, while "value" is written even when null and must be
        /// present when reading.
        /// </summary>
        [JsonPropertyName("measure")]
        [JsonPropertyOrder(1)]
        [JsonIgnore(Condition = JsonIgnoreCondition.WhenWritingNull)]
        public Measurement Measure { get; set; }

        /// <summary>
        /// Mandatory flag for attribute
        /// </summary>
        [JsonPropertyName("mandatory")]
        [JsonPropertyOrder(2)]
        [JsonIgnore(Condition = JsonIgnoreCondition.WhenWritingDefault)]
        public bool Required { get; set; }

        /// <summary>
        /// ReadOnly flag for attribute
        /// </summary>
        [JsonPropertyName("readOnly")]
        [JsonPropertyOrder(3)]
        [JsonIgnore(Condition = JsonIgnoreCondition.WhenWritingDefault)]
        public bool ReadOnly { get; set; }

        /// <summary>
        /// Quantity is required and always written, but Unit is dropped when null.
        /// </summary>
        public class Measurement
        {
            [JsonPropertyName("quantity")]
            [JsonPropertyOrder(0)]
            [JsonRequired]
            [JsonIgnore(Condition = JsonIgnoreCondition.Never)]
            public string Quantity { get; set; }

            [JsonPropertyName("unit")]
            [JsonPropertyOrder(1)]
            [JsonIgnore(Condition = JsonIgnoreCondition.WhenWritingNull)]
            public string Unit { get; set; }
        }
    }
}
