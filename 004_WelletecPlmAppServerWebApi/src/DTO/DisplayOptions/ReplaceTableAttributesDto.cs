/*
 * Holds the replacement table attribute list. The initializer keeps it an empty list rather than
 * null when the input omits it.
 */
using Welletec.Plm.AppServer.WebApi.Controllers.DisplayOptions.Logic.SortRules;
using System.Collections.Generic;

namespace Welletec.Plm.AppServer.WebApi.DTO.DisplayOptions
{
    public sealed class ReplaceTableAttributesDto
    {
        public List<TableAttributeItemDto> TableAttributes { get; set; } = new List<TableAttributeItemDto>();
    }
}
