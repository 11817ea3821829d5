/*
 * One named, typed parameter group in an input body; Items starts empty, not null.
 */
using System;
using System.Collections.Generic;

namespace Welletec.Plm.AppServer.WebApi.DTO.ViewParams
{
    public class ViewParamsGroupInputDto
    {
        public string? Name { get; set; }

        public string? Type { get; set; }

        public List<ViewParamsItemInputDto> Items { get; set; } = [];
    }
}
