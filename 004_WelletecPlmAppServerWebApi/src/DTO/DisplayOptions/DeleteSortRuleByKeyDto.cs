/*
 * Uses the same four-part key as CreateSortRuleByKeyDto (profile, type, link type, sort index),
 * without a copy source.
 */
using Welletec.Plm.AppServer.WebApi.Controllers.DisplayOptions.Logic.SortRules;

namespace Welletec.Plm.AppServer.WebApi.DTO.DisplayOptions
{
    public sealed class DeleteSortRuleByKeyDto
    {
        public string ProfileName { get; set; }
        public string TypeName { get; set; }
        public string LinkTypeName { get; set; }
        public SortTypeIndexes SortTypeIndex { get; set; }
    }
}
