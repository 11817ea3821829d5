/*
 * Carries a new translator for the proxy given by ProxyId: its name and description, its direction
 * and language as ints, and its running code as bytes.
 */
using Microsoft.AspNetCore.Mvc;
using System.Data.Common;
using System.Runtime.InteropServices.ComTypes;

using Welletec.Plm.Common;
using Welletec.Plm.AppServer.WebApi.Helpers;
using Welletec.Plm.AppServer.WebApi.Helpers.Dispatcher;
using Welletec.Plm.AppServer.WebApi.Infrastructure;
using Welletec.Plm.AppServer.WebApi.Common;
using Welletec.Plm.Common.Mapping;

namespace Welletec.Plm.AppServer.WebApi.DTO.Integration
{
    public class NewTranslatorInputDto
    {
        public int ProxyId { get; set; }
        public string? TranslatorName { get; set; }
        public string? Description { get; set; }
        /// <summary>
        /// DirectionType and LanguageType are plain ints, and nothing here limits them to
        /// particular values.
        /// </summary>
        public int DirectionType { get; set; }
        public int LanguageType { get; set; }
        public byte[]? RunningCode { get; set; }
    }
}
