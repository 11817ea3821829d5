/*
 * Maps one attribute, given by name, of the link given by LinkBOId to the code in AttrLinkBOCode.
 * The unmap request carries the first two fields without the code.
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

namespace Welletec.Plm.AppServer.WebApi.DTO.ExternalObjects
{
    public class MapClassBOLinkAttrInputDto
    {
        public int LinkBOId { get; set; }
        public string AttrName { get; set; }
        public string AttrLinkBOCode { get; set; }
    }
}
