/*
 * Renames a file of a document by giving both its current name and full path and its new name and
 * full path. All four strings are nullable, so any of them may be missing.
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

namespace Welletec.Plm.AppServer.WebApi.DTO.File
{
    public class RenameFileByIdInputDto
    {
        public int IdDocument { get; set; }
        public string? FileName { get; set; }
        public string? FullFilePath { get; set; }
        public string? NewFileName { get; set; }
        public string? NewFullFilePath { get; set; }
    }
}
