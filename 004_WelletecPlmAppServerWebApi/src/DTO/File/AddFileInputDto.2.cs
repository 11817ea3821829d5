/*
 * Carries an uploaded file for a document: its target name and directory, its creation and
 * modification times, and its content as an IFormFile. ASP.NET Core form binding fills the
 * IFormFile from a file part of the request.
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
    public class AddFileInputDto
    {
        public int IdDocument { get; set; }
        public string? FileName { get; set; }
        public string? Directory { get; set; }
        public DateTime CreatedAt { get; set; }
        public DateTime ModifiedAt { get; set; }
        /// <summary>
        /// FileData is nullable and stays null when no file part is posted, so check it before
        /// reading it.
        /// </summary>
        public IFormFile? FileData { get; set; }
    }
}
