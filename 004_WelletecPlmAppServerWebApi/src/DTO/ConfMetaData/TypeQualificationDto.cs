/*
 * Links a type, by id and name, to a qualification with its own id, name and int code; TypeId and
 * TypeName are bound to the generic _ID and _NAME columns.
 */
namespace Welletec.Plm.AppServer.WebApi.DTO.ConfMetaData
{
    public class TypeQualificationDto
    {
        [Welletec.Plm.Common.Mapping.Column("_ID")]
        public int TypeId { get; set; }
        [Welletec.Plm.Common.Mapping.Column("_NAME")]
        public string TypeName { get; set; }
        [Welletec.Plm.Common.Mapping.Column("_QUALIFICATION_ID")]
        public int QualificationId { get; set; }
        [Welletec.Plm.Common.Mapping.Column("_QUALIFICATION_NAME")]
        public string QualificationName { get; set; }
        [Welletec.Plm.Common.Mapping.Column("_QUALIFICATION_CODE")]
        public int QualificationCode { get; set; }
    }
}
