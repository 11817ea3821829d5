/*
 * Holds the replacement type sort list. The initializer leaves an empty list, not null, when the
 * input omits it.
 */
using Welletec.Plm.AppServer.WebApi.Controllers.DisplayOptions.Logic.SortRules;
using System.Collections.Generic;

namespace Welletec.Plm.AppServer.WebApi.DTO.DisplayOptions
{
    public sealed class ReplaceTypeSortsDto
    {
        public List<TypeSortItemDto> TypeSorts { get; set; } = new List<TypeSortItemDto>();
    }
}
