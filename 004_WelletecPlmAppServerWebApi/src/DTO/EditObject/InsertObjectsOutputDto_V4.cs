using System;

namespace Welletec.Plm.AppServer.WebApi.DTO.EditObject
{
    /// <summary>
    /// Same shape as InsertObjectsOutputDto plus LinkOrder, the link's position within the
    /// assembly, which is nullable so an unset order can be reported.
    /// </summary>
    public sealed class InsertObjectsOutputDto_V4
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
        public int? LinkOrder { get; set; }
    }
}
