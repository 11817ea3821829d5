using System.ComponentModel.DataAnnotations;
using Welletec.Plm.Common.Mapping;

namespace Welletec.Plm.AppServer.WebApi.DTO.ConfMetaData
{
    /// <summary>
    /// Measurement override for an attribute of one type. MeasureGuid is a string and may be null,
    /// and MeasureIsDefault defaults to false.
    /// </summary>
    public sealed class SetOverrideTypeAndAttributeMeasurementInputDto
    {
        /// <summary>
        /// Наименование типа объекта.
        /// </summary>
        public string TypeName { get; set; }
        /// <summary>
        /// Наименование переопределяемого атрибута объекта.
        /// </summary>
        public string AttributeName { get; set; }
        /// <summary>
        /// Измерение
        /// </summary>
        public string? MeasureGuid { get; set; }
        /// <summary>
        /// Признак, того что указанное измерение должно быть основным.
        /// </summary>
        public bool MeasureIsDefault { get; set; }
    }
}
