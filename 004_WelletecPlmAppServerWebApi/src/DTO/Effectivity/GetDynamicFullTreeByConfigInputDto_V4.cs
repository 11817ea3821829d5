/*
 * Holds the input for a full dynamic tree taken by a configuration object version, with link type
 * filters and output switches.
 */
namespace Welletec.Plm.AppServer.WebApi.DTO.Effectivity
{
    using Welletec.Plm.AppServer.WebApi.Enums;
    using System.Collections.Generic;

    /// <summary>
    /// Входные данные полного динамического дерева по версии объекта конфигурации
    /// </summary>
    public class GetDynamicFullTreeByConfigInputDto_V4
    {
        public int VersionId { get; set; }

        public int VersionConfId { get; set; }

        public bool IncludeRootRow { get; set; }

        /// <summary>
        /// Starts as an empty list rather than null when it is not assigned.
        /// </summary>
        public List<string> LinkTypeNames { get; set; } = new List<string>();

        public bool OnlyPassedVersions { get; set; }

        public DynamicTreeObjectConfigurationOutputModes ObjectConfigurationOutputMode { get; set; }
    }
}
