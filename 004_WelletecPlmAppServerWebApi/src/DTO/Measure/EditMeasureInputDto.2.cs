/*
 * Input for editing a measure: the id to find it, plus a new Guid and display text.
 */
using System;

namespace Welletec.Plm.AppServer.WebApi.DTO.Measure
{
    public class EditMeasureInputDto
    {
        public int Id { get; set; }
        public string Guid { get; set; }
        public string Display { get; set; }
    }
}
