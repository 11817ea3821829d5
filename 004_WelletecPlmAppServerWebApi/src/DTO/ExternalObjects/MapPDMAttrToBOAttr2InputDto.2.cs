/*
 * Maps a named attribute of the class given by ClassId to a BoAttr string. This is the same
 * pairing of AttrName and BoAttr that a class attribute row reports back.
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
    public class MapPDMAttrToBOAttr2InputDto
    {
        public int ClassId { get; set; }
        public string AttrName { get; set; }
        public string BoAttr { get; set; }
    }
}
