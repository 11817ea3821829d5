/*
 * Input for a new measure: its Guid and display text, both strings.
 */
using System;

namespace Welletec.Plm.AppServer.WebApi.DTO.Measure
{
    public class AddMeasureInputDto
    {
        public string Guid { get; set; }
        public string Display { get; set; }
    }
}
