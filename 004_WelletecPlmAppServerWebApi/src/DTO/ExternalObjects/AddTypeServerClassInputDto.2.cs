/*
 * Holds the request fields for adding a class under a type and a server: the type, server and
 * class names, a BoClass value, two source settings and a node. All of them are plain strings, and
 * nothing here validates them.
 */
using Welletec.Plm.AppServer.WebApi.Models;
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
    /// <summary>
    /// None of the strings has an initializer, so any field the request leaves out stays null.
    /// </summary>
    public class AddTypeServerClassInputDto
    {
        public string TypeName { get; set; }
        public string ServerName { get; set; }
        public string ClassName { get; set; }
        public string BoClass { get; set; }
        public string ProductSource { get; set; }
        public string StateSource { get; set; }
        public string Node { get; set; }
    }
}
