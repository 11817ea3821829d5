/*
 * Registers a file against a type, a product and a version given by name, plus the document id,
 * the file name and the full path. The strings are declared non-nullable but have no initializers,
 * so any left unsupplied stay null.
 */
using Microsoft.AspNetCore.Http;
using Microsoft.AspNetCore.Mvc;
using System.Data.Common;
using System.Runtime.InteropServices.ComTypes;

using Welletec.Plm.Common;
using Welletec.Plm.AppServer.WebApi.Helpers;
using Welletec.Plm.AppServer.WebApi.Helpers.Dispatcher;
using Welletec.Plm.AppServer.WebApi.Infrastructure;
using Welletec.Plm.AppServer.WebApi.Common;
using Welletec.Plm.Common.Mapping;

namespace Welletec.Plm.AppServer.WebApi.DTO.File
{
    public class RegistrationOfFileInputDto
    {
        public string TypeName { get; set; }
        public string ProductName { get; set; }
        public string VersionNumber { get; set; }
        public int IdDocument { get; set; }
        public string FileName { get; set; }
        public string FullFilePath { get; set; }
    }
}
