/*
 * One input parameter: name, type and mode as free strings, plus optional options.
 */
using System;

namespace Welletec.Plm.AppServer.WebApi.DTO.ViewParams
{
    public class ViewParamsItemInputDto
    {
        public string? Name { get; set; }

        public string? Type { get; set; }

        public string? Mode { get; set; }

        public ViewParamsOptionsInputDto? Options { get; set; }
    }
}
