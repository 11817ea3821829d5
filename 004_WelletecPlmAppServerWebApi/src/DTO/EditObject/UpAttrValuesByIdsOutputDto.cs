/*
 * Result for one version and attribute; IsSuccess and ErrorMessage are plain settable properties,
 * not derived from an error code.
 */
using Welletec.Plm.Common.Mapping;

namespace Welletec.Plm.AppServer.WebApi.DTO.EditObject
{
    public sealed class UpAttrValuesByIdsOutputDto
    {
        public bool IsSuccess { get; set; }
        public string ErrorMessage { get; set; }

        public int VersionId { get; set; }
        public string AttributeName { get; set; }
    }
}
