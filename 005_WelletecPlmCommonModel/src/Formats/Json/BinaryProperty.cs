/*
 * Describes the JSON form of a binary attribute for System.Text.Json: a required type and a
 * required value object that pairs a format hint with raw bytes.
 */
using System.Text.Json.Serialization;

namespace Welletec.Plm.CommonModel.Formats.Json
{
    public class BinaryProperty : Property
    {
        [JsonPropertyName("type")]
        [JsonPropertyOrder(0)]
        [JsonRequired]
        public new AttributeType Type { get; set; }

        /// <summary>
        /// JsonIgnore Never writes it even when null, and JsonRequired makes reading throw
        /// JsonException when "value" is absent.
        /// </summary>
        [JsonPropertyName("value")]
        [JsonPropertyOrder(1)]
        [JsonRequired]
        [JsonIgnore(Condition = JsonIgnoreCondition.Never)]
        public BlobValue Value { get; set; }

        public class BlobValue
        {
            [JsonPropertyName("format")]
            [JsonPropertyOrder(0)]
            [JsonRequired]
            [JsonIgnore(Condition = JsonIgnoreCondition.Never)]
            public Hint Format { get; set; }

            /// <summary>
            /// Has no ignore condition, so the serializer options decide whether null is written;
            /// byte arrays are written as Base64 strings.
            /// </summary>
            [JsonPropertyName("content")]
            [JsonPropertyOrder(1)]
            public byte[] Content { get; set; }

            /// <summary>
            /// These names are used only when the enum is serialized as a string, as with
            /// JsonStringEnumConverter; otherwise the numbers are written. Bytes equals Array plus
            /// Byte: 8192 + 17 = 8209.
            /// </summary>
            public enum Hint
            {
                [JsonStringEnumMemberName("Null")]
                Null = 0,
                [JsonStringEnumMemberName("DbNull")]
                DbNull = 1,
                [JsonStringEnumMemberName("UTF-16")]
                UTF_16 = 8,
                [JsonStringEnumMemberName("Byte")]
                Byte = 17,
                [JsonStringEnumMemberName("Array")]
                Array = 8192,
                [JsonStringEnumMemberName("Bytes")]
                Bytes = 8209,
            }
        }
    }
}
