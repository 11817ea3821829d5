/*
 * Holds the input for a full dynamic tree resolved by an effectivity rule for a final product,
 * with quick parameter values, link type filters and output switches.
 */
namespace Welletec.Plm.AppServer.WebApi.DTO.Effectivity
{
    using Welletec.Plm.AppServer.WebApi.Enums;
    using System.Collections.Generic;

    /// <summary>
    /// Входные данные полного динамического дерева по правилу применяемости
    /// </summary>
    public class GetDynamicFullTreeInputDto_V4
    {
        public int VersionId { get; set; }

        public int RuleId { get; set; }

        public int FinalProductId { get; set; }

        /// <summary>
        /// This list and LinkTypeNames start empty, so an unset filter reads as no entries rather
        /// than null.
        /// </summary>
        public List<QuickParameterValueDto> QuickParameterValues { get; set; } = new List<QuickParameterValueDto>();

        public List<string> LinkTypeNames { get; set; } = new List<string>();

        public bool IsExactStructure { get; set; }

        public bool IncludeRootRow { get; set; }

        public bool OnlyPassedVersions { get; set; }

        public DynamicTreeObjectConfigurationOutputModes ObjectConfigurationOutputMode { get; set; }
    }
}
