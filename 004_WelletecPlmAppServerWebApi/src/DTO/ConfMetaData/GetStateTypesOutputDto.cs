/*
 * Holds one row of state-type data: an id, name, alias, an int inheritance value and a short
 * versioning flag, each property tied to a column name through the mapping attribute.
 */
namespace Welletec.Plm.AppServer.WebApi.DTO.ConfMetaData
{
    public class GetStateTypesOutputDto
    {
        [Welletec.Plm.Common.Mapping.Column("_ID")]
        public int Id { get; set; }
        [Welletec.Plm.Common.Mapping.Column("_NAME")]
        public string Name { get; set; }
        [Welletec.Plm.Common.Mapping.Column("_ALIAS")]
        public string Alias { get; set; }
        [Welletec.Plm.Common.Mapping.Column("_INHERITED")]
        public int Inherited { get; set; }
        [Welletec.Plm.Common.Mapping.Column("_IS_VERSIONING")]
        public short IsVersioning { get; set; }
    }
}
