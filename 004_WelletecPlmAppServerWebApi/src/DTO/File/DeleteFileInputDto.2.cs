/*
 * Identifies a file to delete by its document id, file name and directory. These are the same
 * location fields used when a file is added.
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
    public class DeleteFileInputDto
    {
        public int IdDocument { get; set; }
        public string? FileName { get; set; }
        public string? Directory { get; set; }

    }
}
