/*
 * One attribute update for a version, with the value as a plain string rather than JSON, plus a
 * unit GUID.
 */
namespace Welletec.Plm.AppServer.WebApi.DTO.EditObject
{
    public class UpAttrValuesByIdsInputDto
    {
        public int VersionId { get; set; }  

        public string AttributeName { get; set; }

        public string AttributeValue { get; set; }

        public string UnitGuid { get; set; }
    }
}
