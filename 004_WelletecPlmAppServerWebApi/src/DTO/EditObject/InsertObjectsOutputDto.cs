using Welletec.Plm.Common.Mapping;
using System;
using System.Text.Json.Serialization;

namespace Welletec.Plm.AppServer.WebApi.DTO.EditObject
{
    /// <summary>
    /// Result of one insert: a settable success flag and error text, not derived from an error
    /// code, plus the parent version id, the created object's type, product, version number and id,
    /// its link id and GUID.
    /// </summary>
    public sealed class InsertObjectsOutputDto
    {
        public bool IsSuccess { get; set; }
        public string ErrorMessage { get; set; }



        public int ParentVersionId { get; set; }
        public string TypeName { get; set; }
        public string ProductName { get; set; }
        public string VersionNumber { get; set; }
        public int VersionId { get; set; }
        public int LinkId { get; set; }
        public Guid Guid { get; set; }
    }
}
