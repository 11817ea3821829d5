/*
 * Describes a new version of an object named by type, product and version number, with a state
 * name, integer Group and Params values, and files in the FileInfo shape from CreateCopyInputDto.
 */
using System.Collections.Generic;

namespace Welletec.Plm.AppServer.WebApi.DTO.EditObject
{
    public class NewVersionExInputDto
    {
        public string TypeName { get; set; }

        public string ProductName { get; set; }

        public string VersionNumber { get; set; }

        public string StateName { get; set; }

        public int Group { get; set; }

        public int Params { get; set; }

        public List<FileInfo> FileList { get; set; } = new List<FileInfo>();
    }
}
