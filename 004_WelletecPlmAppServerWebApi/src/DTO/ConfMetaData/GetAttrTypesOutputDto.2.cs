/*
 * One result row with two ids (_ID_TYPEATTR and _ID), a name and alias, an Inherited int, a Rule
 * string and an Obligatory flag held as short rather than bool.
 */
using Welletec.Plm.Common.Mapping;

namespace Welletec.Plm.AppServer.WebApi.DTO.ConfMetaData;
public class GetAttrTypesOutputDto
{
    [Column("_ID_TYPEATTR")]
    public int AttrTypeId { get; set; }

    [Column("_ID")]
    public int Id { get; set; }

    [Column("_NAME")]
    public string Name { get; set; }

    [Column("_ALIAS")]
    public string Alias { get; set; }

    [Column("_INHERITED")]
    public int Inherited { get; set; }

    [Column("_RULE")]
    public string Rule { get; set; }

    [Column("_OBLIGATORY")]
    public short Obligatory { get; set; }

}
