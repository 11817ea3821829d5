/*
 * Identifies a sort rule by profile, type, link type and sort index. The nullable
 * CopyFromSortRuleId may name an existing rule or stay null.
 */
using Welletec.Plm.AppServer.WebApi.Controllers.DisplayOptions.Logic.SortRules;

namespace Welletec.Plm.AppServer.WebApi.DTO.DisplayOptions
{
    public sealed class CreateSortRuleByKeyDto
    {
        public string ProfileName { get; set; }
        public string TypeName { get; set; }
        public string LinkTypeName { get; set; }
        public SortTypeIndexes SortTypeIndex { get; set; }
        public int? CopyFromSortRuleId { get; set; }
    }
}
