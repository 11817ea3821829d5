/*
 * Holds the replacement tree attribute list. The initializer keeps it an empty list rather than
 * null when the input omits it.
 */
using Welletec.Plm.AppServer.WebApi.Controllers.DisplayOptions.Logic.SortRules;
using System.Collections.Generic;

namespace Welletec.Plm.AppServer.WebApi.DTO.DisplayOptions
{
    public sealed class ReplaceTreeAttributesDto
    {
        public List<TreeAttributeItemDto> TreeAttributes { get; set; } = new List<TreeAttributeItemDto>();
    }
}
