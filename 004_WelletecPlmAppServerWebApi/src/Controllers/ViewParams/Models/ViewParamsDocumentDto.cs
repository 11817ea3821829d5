/*
 * These are the output shapes returned by the 4.0 and 5.0 view-params read endpoint, and they
 * mirror the XML model one to one. The string fields have no initializer and stay null unless
 * ConvertToDto sets them.
 */
using System.Collections.Generic;

namespace Welletec.Plm.AppServer.WebApi.Controllers.ViewParams.Models
{
    public sealed class ViewParamsDocumentDto
    {
        public List<ViewParamsGroupOutputDto> Groups { get; set; } = new();
    }

    public class ViewParamsGroupOutputDto
    {
        public string Name { get; set; }
        public string Type { get; set; }
        public List<ViewParamsItemOutputDto> Items { get; set; } = new();
    }

    public class ViewParamsItemOutputDto
    {
        public string Name { get; set; }
        public string Type { get; set; }
        public string Mode { get; set; }
        /// <summary>
        /// Null when the source item had no Options element.
        /// </summary>
        public ViewParamsOptionsOutputDto Options { get; set; }
    }

    public class ViewParamsOptionsOutputDto
    {
        public string PropertiesType { get; set; }
        public string LinkParamName { get; set; }
        public string LinkParamType { get; set; }
        public bool LinkParamRevers { get; set; }
        public string LinkViewParams { get; set; }
    }
}
