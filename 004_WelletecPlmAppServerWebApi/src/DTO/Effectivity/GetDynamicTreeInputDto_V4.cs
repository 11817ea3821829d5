namespace Welletec.Plm.AppServer.WebApi.DTO.Effectivity
{
    using Welletec.Plm.AppServer.WebApi.Enums;
    using System.Collections.Generic;

    /// <summary>
    /// Typed form of the dynamic tree request, with link type names as lists and the output mode as
    /// an enum.
    /// </summary>
    public class GetDynamicTreeInputDto_V4
    {
        public int VersionId { get; set; }

        public int RuleId { get; set; }

        public int FinalProductId { get; set; }

        /// <summary>
        /// No initializer, so an omitted path arrives as null.
        /// </summary>
        public int[] Path { get; set; }

        /// <summary>
        /// Starts empty, so an omitted JSON field gives an empty list; an explicit JSON null still
        /// sets it to null.
        /// </summary>
        public List<QuickParameterValueDto> QuickParameterValues { get; set; } = new List<QuickParameterValueDto>();

        public int FixedContextId { get; set; }

        /// <summary>
        /// Типы связей, по которым обходим структуру по вертикали (вниз)
        /// </summary>
        public List<string> VerticalDownLinkTypeNames { get; set; } = new List<string>();

        /// <summary>
        /// Типы связей, по которым обходим структуру по вертикали (вверх)
        /// </summary>
        public List<string> VerticalUpLinkTypeNames { get; set; } = new List<string>();

        /// <summary>
        /// Типы связей, по которым обходим структуру по горизонтали  
        /// </summary>
        public List<string> HorizontalLinkTypeNames { get; set; } = new List<string>();

        public bool IsExactStructure { get; set; }

        public bool NeedAttributes { get; set; }

        public bool OnlyPassedVersions { get; set; }

        public DynamicTreeObjectConfigurationOutputModes ObjectConfigurationOutputMode { get; set; }
    }
}
