/*
 * Updates the translator given by Id with its name, description, direction and language types, and
 * running code. It carries the new translator's fields except ProxyId.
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
    public class UpdateTranslatorInputDto
    {
        public int Id { get; set; }
        public string? TranslatorName { get; set; }
        public string? Description { get; set; }
        public int DirectionType { get; set; }
        public int LanguageType { get; set; }
        public byte[]? RunningCode { get; set; }
    }
}
