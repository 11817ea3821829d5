/*
 * One quick parameter value that can be flattened into a four-item object array.
 */
namespace Welletec.Plm.AppServer.WebApi.DTO.Effectivity
{
    using Welletec.Plm.AppServer.WebApi.Enums;

    public sealed class QuickParameterValueDto
    {
        public QuickParameterValueTypes Type { get; set; }

        public string Name { get; set; }

        public string Value { get; set; }

        public bool IsAnyValue { get; set; }

        /// <summary>
        /// Builds [(int)Type, Name, Value, IsAnyValue] in that fixed order; for Name "Color", Value
        /// "Red" and IsAnyValue false the array ends with "Color", "Red", false.
        /// </summary>
        public object[] ConvertToQuickParameterValue()
        {
            return new object[]
            {
                (int)Type,
                Name,
                Value,
                IsAnyValue,
            };
        }
    }
}
