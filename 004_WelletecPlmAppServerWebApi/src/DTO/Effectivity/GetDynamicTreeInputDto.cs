/*
 * Input for a tree query: version, rule, final product, path and fixed context ids, link-type
 * filters passed as single strings, quick parameter values, and flag, mode and option settings.
 */
namespace Welletec.Plm.AppServer.WebApi.DTO.Effectivity
{
    using System.Collections.Generic;
    using System.Text.Json;

    public class GetDynamicTreeInputDto
    {
        public int VersionId { get; set; }

        public int RuleId { get; set; }

        public int FinalProductId { get; set; }

        public int[] Path { get; set; }

        /// <summary>
        /// Raw JSON elements, left unparsed, so each value keeps whatever JSON shape the caller
        /// sent.
        /// </summary>
        public List<JsonElement> QuickParamValues { get; set; }

        public int FixedContextId { get; set; }

        public string VerticalDownLinkTypes { get; set; }

        public string VerticalUpLinkTypes { get; set; }

        public string HorizontalLinkTypes { get; set; }

        public bool ExactStructure { get; set; }

        public bool NeedAttributes { get; set; }

        public bool OnlyPassedVersions { get; set; }

        public int Mode { get; set; }

        public int Options { get; set; }
    }
}
