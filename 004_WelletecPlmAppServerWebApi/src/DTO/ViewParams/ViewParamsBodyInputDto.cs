/*
 * Root of a structured view-parameters body; Groups starts empty, not null.
 */
using System.Collections.Generic;

namespace Welletec.Plm.AppServer.WebApi.DTO.ViewParams
{
    public class ViewParamsBodyInputDto
    {
        public List<ViewParamsGroupInputDto> Groups { get; set; } = [];
    }
}
