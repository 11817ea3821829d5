/*
 * Describes one parameter row returned by IReportGateway.GetReportParameters, bound to columns
 * through the mapping attributes. ReportProxy copies each property into a new ReportParameter and
 * casts Type and ControlInputType directly to their enums. These numbers therefore skip the
 * EnumValidator check of the public ReportParameter constructor.
 */
using Welletec.Plm.Common.Mapping;

namespace Welletec.Plm.AppServer.WebApi.Controllers.Reports.Logic
{
    public sealed class ReportParameterDao
    {
        [Column("_ID_PARAM")]
        public int Id { get; set; }

        [Column("_PARAM_NAME")]
        public string Name { get; set; }

        [ColumnNullable("_PARAM_HINT")]
        public string Description { get; set; }

        /// <summary>
        /// A raw number; ReportProxy casts it to ReportParameterTypes.
        /// </summary>
        [Column("_TYPE_PARAM")]
        public int Type { get; set; }

        [ColumnNullable("_DEFAULT_VALUE")]
        public string? DefaultValue { get; set; }

        [ColumnNullable("_MIN_VALUE")]
        public string? MinValue { get; set; }

        [ColumnNullable("_MAX_VALUE")]
        public string? MaxValue { get; set; }

        /// <summary>
        /// A raw number; ReportProxy casts it to ReportParameterControlInputTypes.
        /// </summary>
        [Column("_TYPE_CONTROLS")]
        public int ControlInputType { get; set; }

        [ColumnNullable("_VALUE_LIST")]
        public string? PossibleValues { get; set; }
    }
}
