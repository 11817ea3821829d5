/*
 * Holds the input for fetching linked objects by an effectivity rule, with a Path of ids and
 * separate link type lists for vertical down, vertical up and horizontal links.
 */
namespace Welletec.Plm.AppServer.WebApi.DTO.Effectivity
{
    using Welletec.Plm.AppServer.WebApi.Enums;
    using System.Collections.Generic;

    /// <summary>
    /// Входные данные связанных объектов по правилу применяемости, версии 4.0+
    /// </summary>
    public class GetDynamicLinkedObjectsInputDto_V4
    {
        public int VersionId { get; set; }

        public int RuleId { get; set; }

        public int FinalProductId { get; set; }

        /// <summary>
        /// Path has no initializer, so it is null unless the caller sets it, unlike the list
        /// properties, which start empty.
        /// </summary>
        public int[] Path { get; set; }

        public List<QuickParameterValueDto> QuickParameterValues { get; set; } = new List<QuickParameterValueDto>();

        public int FixedContextId { get; set; }

        public List<string> VerticalDownLinkTypes { get; set; } = new List<string>();

        public List<string> VerticalUpLinkTypes { get; set; } = new List<string>();

        public List<string> HorizontalLinkTypes { get; set; } = new List<string>();

        public bool IsExactStructure { get; set; }

        public DynamicTreeObjectConfigurationOutputModes ObjectConfigurationOutputMode { get; set; }
    }
}
