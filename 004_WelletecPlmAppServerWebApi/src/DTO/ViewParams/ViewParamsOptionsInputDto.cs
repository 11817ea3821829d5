/*
 * Extra settings for one input parameter, with string attributes like the XML output options.
 */
namespace Welletec.Plm.AppServer.WebApi.DTO.ViewParams
{
    public class ViewParamsOptionsInputDto 
    {
        public string? PropertiesType { get; set; }

        public string? LinkParamName { get; set; }

        public string? LinkParamType { get; set; }

        /// <summary>
        /// A plain bool here, so an omitted value becomes false rather than null.
        /// </summary>
        public bool LinkParamRevers { get; set; }

        public string? LinkViewParams { get; set; }
    }
}
