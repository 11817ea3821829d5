/*
 * Output row of a measurement unit. It holds the unit's id, name, designation and OKEI code as
 * strings, the measure it belongs to, and how it relates to the basic unit.
 */
using Welletec.Plm.Common.Mapping;

namespace Welletec.Plm.AppServer.WebApi.DTO.Measure
{
    public class MeasureUnitOutputDto
    {
        [Column("_ID")]
        public string Id { get; set; }
        [Column("_NAME")]
        public string Name { get; set; }
        [Column("_DESIGNATION")]
        public string Designation { get; set; }
        [Column("_OKEI")]
        public string OKEI { get; set; }
        [Column("_MEASURE_NAME")]
        public string MeasureName { get; set; }
        [Column("_MEASURE_ID")]
        public string MeasureId { get; set; }
        /// <summary>
        /// IsBasic marks a unit that is itself basic, and FromBasicFactor is a double named as a
        /// factor from the basic unit.
        /// </summary>
        [Column("_IS_BASIC")]
        public bool IsBasic { get; set; }
        [Column("_FROM_BASIC_FACTOR")]
        public double FromBasicFactor { get; set; }
    }
}
