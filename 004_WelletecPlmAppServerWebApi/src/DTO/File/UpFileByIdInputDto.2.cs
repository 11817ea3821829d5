/*
 * Uploads file content as a byte array rather than an IFormFile, together with the document id,
 * name, full path and creation date. It also carries a Delete flag, which is false whenever the
 * request leaves it out.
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
    public class UpFileByIdInputDto
    {
        public int IdDocument { get; set; }
        public string? FileName { get; set; }
        public string? FullFilePath { get; set; }
        public byte[]? FileData { get; set; }
        public DateTime DateOfCreate { get; set; }
        public bool Delete { get; set; }
    }
}
